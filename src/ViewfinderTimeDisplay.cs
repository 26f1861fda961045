/*
 * Shows a three-field counter in the viewfinder from the current time and the island seed: the
 * absolute tick distance from a seed-shifted target is taken modulo int.MaxValue, divided into
 * units, then split by 24 and 39 into two-digit fields.
 */
using ShutterStroll.Management;
using TMPro;
using UnityEngine;

public class ViewfinderTimeDisplay : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI displayText;
    
    private int seed;
    private System.DateTime adjustedTarget;

    private void Start()
    {
        seed = Game.Instance.GameState.Seed.GetSeed();
        adjustedTarget = new System.DateTime(System.DateTime.MaxValue.Ticks - seed);
    }

    private void Update()
    {
        var timeSpan = System.DateTime.Now - adjustedTarget;
        // A remainder of 120,000,000 ticks gives 100 units, hours 4, days 0, and the text
        // "00:04:04".
        var totalMinutes = (int)(System.Math.Abs(timeSpan.Ticks) % int.MaxValue / 1200000);
        var hours = totalMinutes / 24;
        var days = hours / 39;

        totalMinutes %= 24;
        hours %= 39;

        displayText.text = $"<mspace=.5em>{days % 100:D2}:{hours % 100:D2}:{totalMinutes % 100:D2}";
    }

}

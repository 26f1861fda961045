// Stand-in for the Input System package's UnityEngine.InputSystem.PlayerInput.
namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
        public InputActionAsset actions { get; set; }

        public InputActionMap currentActionMap { get; private set; }

        /// <summary>
        /// Enables the named map alone: every other map of the asset is disabled. Throws
        /// ArgumentException for an unknown map.
        /// </summary>
        public void SwitchCurrentActionMap(string mapNameOrId)
        {
            var map = actions.FindActionMap(mapNameOrId, true);
            foreach (var other in actions.actionMaps)
            {
                if (other != map)
                    other.Disable();
            }
            currentActionMap = map;
            map.Enable();
        }
    }
}

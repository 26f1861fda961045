/*
 * Prepares an island visit. On Start it takes the seed from the game state and runs a coroutine
 * that freezes the player, seeds and generates the island, and places the spawn point and player.
 * It then raises LOAD_FINISHED, which SceneManager waits for before fading out, and gives control
 * back. Restart picks a new random seed and asks for a scene reload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using NorvaLio;
using ShutterStroll.Generation;
using ShutterStroll.UI;

namespace ShutterStroll.Management
{
    public class ExplorationManager : MonoBehaviour
    {
        [Header("Generation Settings")]
        public bool presetSeed;
        public int activeSeed;
        public GameObject spawnPoint;
        public float heightAboveSpawnpoint;
        public Island island;
        public IslandGenerator islandGen;
        public IslandColours colours;
        public SeedDisplay seedDisplay;

        private GameObject player;
        private Seed seed;

        private void Start()
        {
            seed = Game.Instance.GameState.Seed;
            StartCoroutine(StartExploration());
        }

        private IEnumerator StartExploration()
        {

            player = GameObject.FindGameObjectWithTag("Player");
            // Movement is off while generation spans several frames, so the player cannot move
            // before being placed.
            player.GetComponent<PlayerMovement>().enabled = false;


            // With presetSeed set, the inspector's activeSeed replaces the game state's seed.
            if (!presetSeed)
            {
                activeSeed = seed.GetSeed();
            }
            // The same seed drives island attributes, generator and colours, so a seed reproduces
            // the same island.
            island.RandomizeAttributes(activeSeed);
            islandGen.SetSeed(activeSeed);


            // Waits for the whole generation coroutine, then one more frame, before reading its
            // results.
            yield return StartCoroutine(islandGen.GenerateIsland());
            yield return null;



            // Built from the island's sea level and the generator's spawnPos, mapped through the
            // island matrix.
            Vector3 spawnPosition = island.GetTranslationMatrix() * new Vector3(0, island.GetNormalizedSealevel() + 0.5f, islandGen.spawnPos.y - island.worldDimensions.z / 2f);

            //Player Spawn
            spawnPoint.transform.position = spawnPosition;
            spawnPoint.transform.localRotation = Quaternion.Euler(0, 72, 0);
            spawnPoint.SetActive(true);

            //Change pos
            player.transform.position = spawnPosition + Vector3.up * heightAboveSpawnpoint;
            player.transform.localRotation = spawnPoint.transform.localRotation;


            //Let everybody know about finished generation
            Game.Instance.events.TriggerEvent(EventManager.EventType.LOAD_FINISHED);


            // Movement comes back and input is registered only after the finished event has been
            // raised.
            player.GetComponent<PlayerMovement>().enabled = true;
            player.GetComponent<RegisterPlayerInput>().Init();




            colours.SetSeed(activeSeed);
        }

        public void Restart()
        {
            // Random.Range with ints excludes its upper bound, so seeds run from 0 to 99999998 and
            // fit in eight digits.
            Game.Instance.GameState.NextIsland(Random.Range(0, 99999999));
            Game.Instance.events.TriggerEvent(EventManager.EventType.RESTART_SCENE);
        }

        private void StartGeneration()
        {
            islandGen.GenerateIsland();
            colours.RandomizeColors();
        }
    }
}

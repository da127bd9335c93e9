/*
 * Runs the main menu's idle animation. Start launches coroutines that swing a dial needle and an
 * arm with LeanTween, blink a green light, run the active lamps and spawn sparks. Each loop waits
 * a random time, acts once, then starts a fresh copy of itself, so it keeps going for as long as
 * this component can run coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using Com.ExtensionMethods;
using UnityEngine;

namespace Com.MainMenu
{
	public class MainMenuAnimationController : MonoBehaviour 
	{
		[SerializeField] private GameObject _indicator;
		[SerializeField] private GameObject _arm;
		[SerializeField] private MeshRenderer _greenIndicator;
		[SerializeField] private List<GameObject> _fixedWater = new List<GameObject>();
		[SerializeField] private List<MainMenuLampLights> _lamps = new List<MainMenuLampLights>();

        [SerializeField]
        private Transform _sparksParent;
        [SerializeField]
        private GameObject _sparksPrefab;
        [SerializeField]
        private List<Transform> _sparksSpawn = new List<Transform>();

		[SerializeField] private List<MainMenuWaterLevel> _banksWithWater = new List<MainMenuWaterLevel>();

		private void Awake()
		{
			// Awake enables the fixed-water objects before any Start runs.
			_fixedWater.ForEach(a => a.SetActive(true));
		}

		private void Start()
		{
			StartCoroutine(IndicatorRotate());
			StartCoroutine(ArmRotate());
			StartCoroutine(GreenIndicator());
			// A lamp inactive at this moment is skipped, and nothing here starts it later.
			foreach (var lamp in _lamps) 
			{
				if(lamp.gameObject.activeInHierarchy)
					StartCoroutine(lamp.TurningLight());
			}
            // Two independent spark loops run at once, roughly doubling the spawn rate.
            StartCoroutine(Sparks());
			StartCoroutine(Sparks());
		}

		private IEnumerator IndicatorRotate()
		{
			// The 2–3 s wait outlasts the 1 s tween, so each swing finishes before the next one
			// starts.
			yield return new WaitForSeconds(Random.Range(2, 3f));

			LeanTween.rotate(_indicator, new Vector3(0, 0, Random.Range(-50f, 65f)), 1).setEase(LeanTweenType.easeOutBack);
			StartCoroutine("IndicatorRotate");
		}
		
		private IEnumerator ArmRotate()
		{
			LeanTween.rotate(_arm, new Vector3(0, 0, Random.Range(-90f, 0f)), 2).setEase(LeanTweenType.easeInQuad);

			// The 3–5 s wait outlasts the 2 s tween, so arm swings do not overlap.
			yield return new WaitForSeconds(Random.Range(3, 5f));

			StartCoroutine("ArmRotate");
		}

		private IEnumerator GreenIndicator()
		{
			yield return new WaitForSeconds(Random.Range(1f, 4f));

			_greenIndicator.enabled = !_greenIndicator.enabled;

			StartCoroutine("GreenIndicator");
		}

        private IEnumerator Sparks()
        {
            yield return new WaitForSeconds(Random.Range(0.2f, 2f));

            // With int bounds the maximum is excluded, so this gives 0 to Count-1 and needs at
            // least one spawn point.
            int spawnPoint = Random.Range(0, _sparksSpawn.Count);

            GameObject spark = Instantiate(_sparksPrefab, _sparksSpawn[spawnPoint].position, _sparksPrefab.transform.rotation);
            // Assigning parent keeps the world position the spark was spawned at.
            spark.transform.parent = _sparksParent;

            StartCoroutine(Sparks());
        }
	}
}

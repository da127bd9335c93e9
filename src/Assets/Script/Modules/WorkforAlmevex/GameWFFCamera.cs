/*
 * Chooses one scene object to click from a set of raycast hits, and is switched off while a scene
 * part is being picked up. OnEnable and OnDisable attach to the static pick-up events of
 * WorkForAlmevexScenePart. Those events clear the inherited _isActive flag when a pick-up starts
 * and set it again when the pick-up ends. InputAction filters the hits, keeps the objects with the
 * highest Priority and clicks the one nearest the cast point.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;

namespace Com.GameWFF
{
	public class GameWFFCamera : BaseGameCamera
	{
		/// <summary>
		/// Subscribing here and unsubscribing in OnDisable stops the static events from calling
		/// this camera while it is disabled.
		/// </summary>
		void OnEnable() 
		{		
			WorkForAlmevexScenePart.OnStartPickUp += DisableCamera;
			WorkForAlmevexScenePart.OnEndPickUp += EnableCamera;
		}

		void OnDisable() 
		{		
			WorkForAlmevexScenePart.OnStartPickUp -= DisableCamera;
			WorkForAlmevexScenePart.OnEndPickUp -= EnableCamera;
		}

		protected override void InputAction (List<RaycastHit> hits, Vector3 castPoint)
		{
			var sceneObjects = new List<BaseWFFSceneObject> ();

			// A hit that is not a BrokenWFFItem is kept whatever it is. A BrokenWFFItem is kept
			// only while IsBroken. A hit with no component adds null, which is removed below.
			hits.ForEach (hit => {
				var item = hit.collider.GetComponent<BaseWFFSceneObject>();
				var brokenItem = item as BrokenWFFItem;
				if(brokenItem == null)
					sceneObjects.Add(item);
				else
				{
					if(brokenItem.IsBroken)
						sceneObjects.Add(item);
				}
			});

			// Fallback when the filter kept nothing: take every BaseWFFSceneObject component on
			// each hit, including BrokenWFFItems that are not broken.
			if (!sceneObjects.Any ()) 
			{
				hits.ForEach (a => sceneObjects.AddRange (a.collider.GetComponents<BaseWFFSceneObject> ()));
			}

			sceneObjects = sceneObjects.FindAll (obj => obj != null);

			if (sceneObjects.IsNullOrEmpty())
				return;
			var maxPriority = sceneObjects.Select (obj => obj.Priority).Max ();
			var objectWithMaxPriority = sceneObjects.FindAll (obj => obj.Priority == maxPriority);
			// Ties on priority are broken by distance in the XY plane, because each object's z is
			// replaced with castPoint.z. For example, castPoint (0,0,5) and an object at (3,4,1)
			// give distance 5.
			objectWithMaxPriority = objectWithMaxPriority.OrderBy (obj => Vector3.Distance (new Vector3 (obj.transform.position.x, obj.transform.position.y, castPoint.z), castPoint)).ToList();

			objectWithMaxPriority.First ().Click ();

			objectWithMaxPriority.ForEach(obj => Debug.Log(obj.transform.name + " dist:" + Vector3.Distance (new Vector3 (obj.transform.position.x, obj.transform.position.y, castPoint.z), castPoint)));
		}

		void DisableCamera()
		{
			_isActive = false;
		}

		void EnableCamera()
		{
			_isActive = true;
		}
	}
}

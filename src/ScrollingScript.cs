/*
 * Scrolls this object by speed times direction per second, optionally dragging the main camera
 * along. With isLooping set, its rendered children form a strip: when the leftmost child goes left
 * of the camera and out of view, it is moved to just past the rightmost one, so the strip never
 * runs out.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class ScrollingScript : MonoBehaviour {

	public bool isLinkedToCamera;
	public bool isLooping;
	public Vector2 speed = new Vector2(10,10);
	public Vector2 direction = new Vector2(-1, 0);
	private List<Transform> backgroundPart;

	// Use this for initialization
	void Start () {
		
		if (isLooping)
		{
			backgroundPart = new List <Transform>();
			for (int i =0;i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);

				if (child.renderer != null)
				{
					backgroundPart.Add(child);
				}
			}

			// Sorted once by x; afterwards the order is kept by moving each recycled child to the
			// end.
			backgroundPart = backgroundPart.OrderBy(
				t => t.position.x).ToList();
		}
	
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 movement = new Vector3(
			speed.x * direction.x, 
			speed.y * direction.y,
			0);

		movement *= Time.deltaTime;
		transform.Translate(movement);

		if (isLinkedToCamera)
		{
			Camera.main.transform.Translate(movement);
		}

		if (isLooping)
		{
			Transform firstChild = backgroundPart.FirstOrDefault();

			if (firstChild != null)
			{
				if (firstChild.position.x < Camera.main.transform.position.x)
				{
					if (!firstChild.renderer.IsVisibleFrom(Camera.main))
					{
						Transform lastChild = backgroundPart.LastOrDefault();

						Vector3 lastPosition = lastChild.transform.position;
						Vector3 lastSize = (lastChild.renderer.bounds.max - lastChild.renderer.bounds.min);

						// For example, a last child at x 20 with a width of 10 puts the recycled
						// one at x 30, while its y and z stay the same.
						firstChild.position = new Vector3(lastPosition.x + lastSize.x, firstChild.position.y, firstChild.position.z);

						backgroundPart.Remove(firstChild);
						backgroundPart.Add(firstChild);
					}
				}
			}
		}
	}
}

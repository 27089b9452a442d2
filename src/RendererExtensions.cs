/*
 * Extension that tests whether a renderer's bounding box overlaps a camera's view frustum.
 */
#region Usings

using UnityEngine;

#endregion

public static class RendererExtensions
{
	public static bool IsVisibleFrom (this Renderer renderer, Camera camera)
	{

		var planes = GeometryUtility.CalculateFrustumPlanes (camera);
		return GeometryUtility.TestPlanesAABB (planes, renderer.bounds);
	}
}

/*
 * Reports each render of this tile to a planar reflection component and a water base component, so
 * they can prepare for the camera that is drawing it. It also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour
{
	public PlanarReflection reflection;
	public WaterBase waterBase;
	
	public void Start ()
	{
		AcquireComponents();
	}

	void AcquireComponents()
	{
		// Looks only when the field is unassigned. If a parent exists, only the parent is
		// searched, never this object.
		if (!reflection)
		{
			if (transform.parent)
			{
				reflection = transform.parent.GetComponent<PlanarReflection>();
			}
			else
			{
				reflection = transform.GetComponent<PlanarReflection>();
			}
		}
		
		if (!waterBase)
		{
			if (transform.parent)
			{
				waterBase = transform.parent.GetComponent<WaterBase>();
			}
			else
			{
				waterBase = transform.GetComponent<WaterBase>();
			}
		}
	}
	
	public void OnWillRenderObject ()
	{
		// Either reference can still be missing, so each call is guarded.
		if (reflection)
		{		
			reflection.WaterTileBeingRendered(transform, Camera.current);
		}
		
		if (waterBase)
		{
			waterBase.WaterTileBeingRendered(transform, Camera.current);
		}		
	}
	
}

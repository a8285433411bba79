/*
 * Turns this object every frame to face a camera, Camera.main unless one is assigned. A static
 * call points every active billboard at one camera.
 */
using UnityEngine;

/// <summary>
/// Make the text always facing the camera.
/// </summary>
public class TPBillboard : MonoBehaviour
{
	public Camera	CameraToLookAt;
	
	private void Start()
	{
		if (CameraToLookAt == null)
		{
			CameraToLookAt = Camera.main;
		}
	}

	private void Update()
	{
		// LookAt aims this transform's forward axis at the camera's position.
		transform.LookAt(CameraToLookAt.transform);
	}

	public static void SetCamForAllTPBillboards(Camera newCam)
	{
		// FindObjectsOfType only returns active billboards; inactive ones keep their old camera.
		TPBillboard[]	bilboards = FindObjectsOfType(typeof(TPBillboard)) as TPBillboard[];
		
		for (int i = 0; i < bilboards.Length; ++i)
		{
			bilboards[i].CameraToLookAt = newCam;
		}
	}
}

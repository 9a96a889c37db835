/*
 * Moves the main camera between fixed views, such as the main menu, decal, paint, mask, roof and
 * spoiler views. Callers set public flag fields, and Update polls them every frame. In a fixed
 * priority order, the first flag that is set starts a slerp through CameraSlerpHelper toward that
 * view's Transform. The slerp's completion callback clears flags and enables or disables the orbit
 * and pinch cameras. While a slerp runs, the listed buttons are made non-interactable, and the
 * static endSlerping event turns them back on.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class CameraManager : Singleton<CameraManager> {

	[SerializeField]
	private Camera mainCamera;

	[SerializeField]
	private Transform transformInDecalWindows;
	[SerializeField]
	private Transform transformInMainWindows;

	[SerializeField]
	private Transform paintTransform;
	[SerializeField]
	private Transform spoilerTransform;
	[SerializeField]
	private Transform maskTransform;
	[SerializeField]
	private Transform roofTransform;

	[SerializeField]
	private CameraSmoothOrbit cso;

	[SerializeField]
	private PinchToZoom pinchCamera;

	[SerializeField]
	private float smoothTime=4.5f;

	[SerializeField]
	private List<Button> btnsToDisabledWheSlerp;

	/// <summary>
	/// Taken from this GameObject in Awake and given mainCamera, so the helper knows which camera
	/// to move.
	/// </summary>
	private CameraSlerpHelper cameraSlerp;

	public PinchToZoom PinchCamera{
		get { return pinchCamera;}
		}
	public CameraSmoothOrbit Cso{
		get { return cso;}
	}

	/// <summary>
	/// The helper is fetched only if it is not already assigned. The section read here may still be
	/// NONE, so Update retries it.
	/// </summary>
	private void Awake(){

		if (!cameraSlerp) {
			cameraSlerp = GetComponent<CameraSlerpHelper> ();
			cameraSlerp.MainCamera = mainCamera;
		}

		gameSection = Singleton<BaseGameScreenController>.Instance.Section;
	}
	// This is a static event that can outlive this object, hence the removal in both OnDisable
	// and OnDestroy, and the subscription again on each OnEnable.
	private void OnEnable(){
		CameraSlerpHelper.endSlerping += endSlerpHandler;	
	}
	private void OnDisable(){
		CameraSlerpHelper.endSlerping-=endSlerpHandler;
	}
	private void OnDestroy(){
		CameraSlerpHelper.endSlerping-=endSlerpHandler;
	}
	private GameSection gameSection=GameSection.NONE;

	/// <summary>
	/// Decides whether arriving at the main view restarts the "mainmenuCam" animation. It is
	/// cleared by moveToPaintingPositon and set by paintingBackToMenu.
	/// </summary>
	private bool useAnimator=true;

	/// <summary>
	/// These are requests. Update checks them in the order mask, roof, spoiler, decal, main, paint,
	/// reset-and-disable, reset, and acts only on the first true one each frame.
	/// </summary>
	public bool swichtToDecal;
	public bool swichtToMain;
	public bool resetDecalsCameras;
	public bool resetDecalsCamerasAndDisable;
	public bool swichtToPaint;
	public bool swichtToSpoiler;
	public bool swichtToRoof;
	public bool swichtToMAsk;

	/// <summary>
	/// Set true on arriving at the decal view through the decal or reset handlers. Set false on
	/// arriving at the main view or in clearSwitchFlags.
	/// </summary>
	public bool isInDecalPosition;

	private void Update(){
		if (gameSection == GameSection.NONE) {
			gameSection = Singleton<BaseGameScreenController>.Instance.Section;	
		}

		if (swichtToMAsk) {

			// Any Animator on the camera is switched off so it no longer drives the camera while
			// the slerp moves it.
			if (mainCamera.GetComponent<Animator> ()) {
				mainCamera.GetComponent<Animator> ().enabled = false;
			}

			// The flag stays true until the completion callback clears it, so without this guard
			// every frame would restart the slerp.
			if (!cameraSlerp.IsLerping) {
				
				StartLerping(maskTransform.position, maskTransform.rotation,()=>{
					clearSwitchFlags();
				});
			}

		} else if (swichtToRoof) {
			if (mainCamera.GetComponent<Animator> ()) {
				mainCamera.GetComponent<Animator> ().enabled = false;
			}

			if (!cameraSlerp.IsLerping) {
				StartLerping(roofTransform.position, roofTransform.rotation,()=>{
					clearSwitchFlags();
				});
			}
		} else if (swichtToSpoiler) {
			if (mainCamera.GetComponent<Animator> ()) {
				mainCamera.GetComponent<Animator> ().enabled = false;
			}
			if (!cameraSlerp.IsLerping) {
				StartLerping(spoilerTransform.position, spoilerTransform.rotation,()=>{
					clearSwitchFlags();
				});
			}
		} else if (swichtToDecal) {
			
			if (mainCamera.GetComponent<Animator> ()) {
				mainCamera.GetComponent<Animator> ().enabled = false;
			}

			if (!cameraSlerp.IsLerping) {
				StartLerping(transformInDecalWindows.position, transformInDecalWindows.rotation, swichtToDecalAndNotIsGameScene);

			}
		} else if (swichtToMain) {
			
			// For the main view, both orbit and pinch cameras are disabled on every frame while
			// the flag is set, instead of the animator being touched.
			disableAllCam ();

			if (!cameraSlerp.IsLerping) {
				StartLerping(transformInMainWindows.position, transformInMainWindows.rotation, swichtToMainAndNotIsGameScene);
			}
		
		} else if (swichtToPaint) {
			
			if (mainCamera.GetComponent<Animator> ()) {
				mainCamera.GetComponent<Animator> ().enabled = false;
			}

			if (!cameraSlerp.IsLerping) {

				StartLerping(paintTransform.position, paintTransform.rotation,swichtToPaintAndIsGameSceneHandler);
			}

		} else if (resetDecalsCamerasAndDisable) {
			
			// The orbit camera is disabled on every frame until arrival, when the handler disables
			// both cameras.
			cso.disabledCamera ();

			if (!cameraSlerp.IsLerping) {
				StartLerping(transformInDecalWindows.position, transformInDecalWindows.rotation, resetDecalsCamerasAndDisableHandler);
			}
		
		} else if (resetDecalsCameras) {
			
			// Only an enabled orbit camera is disabled here. The arrival handler re-enables both
			// cameras.
			if (cso.IsEnabled) {
				cso.disabledCamera ();
			}

			if (!cameraSlerp.IsLerping) {
				StartLerping(transformInDecalWindows.position, transformInDecalWindows.rotation, resetDecalsCamerasEndHandler);
			}
		}
	}

	/// <summary>
	/// The event is static, so this runs when any slerp ends, not only one started here.
	/// </summary>
	private void endSlerpHandler(){
		showElements ();
	}

	/// <summary>
	/// Hands the target pose and callback to the helper, then locks the buttons until endSlerping
	/// fires.
	/// </summary>
	private void StartLerping(Vector3 endPos, Quaternion endRot,Action function){
		cameraSlerp.StartLerping (endPos, endRot,function);
		showElements (false);
	}

	private void showElements(bool show=true){
		foreach (Button b in btnsToDisabledWheSlerp) {
			b.interactable=show;	
		}
	}

	private void resetDecalsCamerasEndHandler(){
		resetAllDecalCameras ();
		swichtToDecal = false;
		resetDecalsCameras = false;
		swichtToMain = false;
		isInDecalPosition = true;
		enableAllCam ();
		cso.enabledCamera ();
	}

	private void resetDecalsCamerasAndDisableHandler(){
		resetAllDecalCameras ();
		swichtToDecal = false;
		resetDecalsCamerasAndDisable = false;
		swichtToMain = false;
		isInDecalPosition = true;
		disableAllCam ();
	}

	private void swichtToPaintAndIsGameSceneHandler(){
		swichtToDecal = false;
		swichtToMain = false;
		swichtToPaint = false;
		resetDecalsCameras = false;
	}

	private void swichtToMainAndNotIsGameScene(){
		swichtToMain = false;
		swichtToDecal = false;
	
		// Restarts "mainmenuCam" from normalized time 0, with layer -1, only when useAnimator is
		// true.
		if (mainCamera.GetComponent<Animator> ()&&useAnimator) {
			mainCamera.GetComponent<Animator> ().enabled = true;
			mainCamera.GetComponent<Animator> ().Play ("mainmenuCam", -1, 0);
		}
		isInDecalPosition = false;
	}

	private void swichtToDecalAndNotIsGameScene(){
		
		swichtToDecal = false;
		swichtToMain = false;
		resetDecalsCameras = false;
		
		// Puts the orbit camera's state at the decal pose, so orbiting starts from where the slerp
		// ended.
		cso.resetTo (transformInDecalWindows);

		isInDecalPosition = true;
	}

	/// <summary>
	/// Part types other than Mask, Roof and Spoiler set no flag, but they still enable the pinch
	/// camera and reset the orbit camera.
	/// </summary>
	public void tuningChangecamera(TuningPartType type){
		switch (type) {
		case TuningPartType.Mask:
			swichtToMAsk=true;
			break;
		case TuningPartType.Roof:
			swichtToRoof=true;
			break;
		case TuningPartType.Spoiler:
			swichtToSpoiler=true;
			break;
		}

		pinchCamera.enabledCamera ();
		cso.resetTo (transformInDecalWindows);
	}

	public void updateCameras(){
		cso.manualUpdate ();
		pinchCamera.manualUpdate ();
	}

	/// <summary>
	/// True if either the orbit or the pinch camera reports a user move. resetCameraIsMovedByuser
	/// clears both.
	/// </summary>
	public bool cameraIsMovedByuser(){
		return cso.movedByUser||pinchCamera.movedByUser;
	}

	public bool cameraIsEnabled(){
		return cso.IsEnabled||pinchCamera.IsEnabled;
	}

	public void resetCameraIsMovedByuser(){
		cso.movedByUser = false;
		pinchCamera.movedByUser = false;
	}

	public void disableOrbitCam(){
		if (cso) {
			cso.disabledCamera ();		
		}
	}

	public void enaableOrbitCam(){
		if (cso) {
			cso.enabledCamera ();	
		}
	}

	public void disableDragCam(){
		if (cso) {
			cso.enabledCamera ();	
		}
	}

	public void enaableDragCam(){
		if (cso) {
			cso.disabledCamera ();	
		}
	}

	public void disableAllCam(){
		if (cso && pinchCamera) {
			cso.disabledCamera ();			
			pinchCamera.disabledCamera ();		
		}
	}

	public void enableAllCam(){
		cso.enabledCamera ();	
		pinchCamera.enabledCamera ();	
	}

	/// <summary>
	/// Requests the main view with useAnimator false, so arrival does not restart the menu
	/// animation.
	/// </summary>
	public void moveToPaintingPositon(){
		useAnimator = false;
		swichtToMain = true;
		
		if (mainCamera.GetComponent<Animator> ()) {
			mainCamera.GetComponent<Animator> ().enabled = false;
		}
	}

	public void moveToPaintingPositonInGame(){
		swichtToPaint = true;
	}

	public void paintingBackToMenu(){
		useAnimator = true;
		swichtToMain = true;
	
	}

	public void paintingBackToMenuInGAme(){
		resetDecalsCameras = true;
	}

	/// <summary>
	/// Besides resetting the orbit camera, this asks VynilManager's UICarVynilManager to enable its
	/// orbit camera when touch controls are off.
	/// </summary>
	public void resetAllDecalCameras(){
		if (cso) {
			cso.resetTo (transformInDecalWindows);
		}

		if (!Singleton<VynilManager>.Instance.IsTouchControlsEnabled) {
			Singleton<VynilManager>.Instance.UICarVynilManager.enaableOrbitCam();
		}
	
	}

	public void resetAllCameras(){
		if (cso) {
			cso.resetTo (transformInDecalWindows);
		}
	}

	/// <summary>
	/// swichtToPaint and resetDecalsCamerasAndDisable are not cleared here. Their own handlers
	/// clear them.
	/// </summary>
	public void clearSwitchFlags(){
		swichtToSpoiler=false;swichtToRoof=false;swichtToMAsk=false;isInDecalPosition=false;swichtToDecal=false;swichtToMain=false;resetDecalsCameras=false;
	}
}

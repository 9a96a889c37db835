/*
 * Toggle for one part type: a press filters the part list to it, hides the picker, shows the
 * scroll while Active and moves the camera; the button deactivates itself once its type is
 * disabled.
 */
using UnityEngine;

public class TuningPartsSelectByTypeButton : btnToggleColor {
	[SerializeField]
	private TuningPartType type;


    protected override void doPress()
    {
        base.doPress();
        Singleton<TuningManager>.Instance.showSelectionScrollByType(type);
        Singleton<TuningManager>.Instance.UiManager.showOrHidePicker(false);
        Singleton<TuningManager>.Instance.UiManager.showScrollContent(Active);
        Singleton<CameraManager>.Instance.tuningChangecamera(type);
    }
    public override void Update() {
        base.Update();
        if (enabled && Singleton<TuningManager>.Instance.DisabledTypes.Contains(type)) {
            gameObject.SetActive(false);
        }
    }
}

/*
 * Open-window button that deactivates itself on any frame where TuningManager lists
 * TuningPartType.all as disabled.
 */
using UnityEngine;

public class TuningOpenWinBtn : UIButtonOpenWin {
    public override void Update() {
        base.Update();
        if(enabled && Singleton<TuningManager>.Instance.DisabledTypes.Contains(TuningPartType.all)) {
            gameObject.SetActive(false);
        }
    }
}

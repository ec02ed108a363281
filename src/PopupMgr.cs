/*
 * Opens and closes one popup window with an optional scale tween, and runs queued callbacks around
 * it. popupState doubles as the open flag. PopupPlay sets it and plays the tween forward,
 * PopupPlayReverse resets it to NONE and plays the tween backward, and PopupTweenEnd reads it to
 * tell which way the tween ended. Each action list is cleared after it runs, so callers must add
 * their actions again before every use.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupMgr : MonoBehaviour {

	public enum POPUP {
		NONE = 0,
		ITEM,
		ITEM_EVENT,
		MENU,
		SETTING,
		INFO,
        HINT,
	}

	public POPUP popupState;
	public GameObject gWindow;
	public GameObject gMask;
    public GameObject gParent;
    public List<System.Action> OpenAction = new List<System.Action> ();
    public List<System.Action> CloseSeAction = new List<System.Action> ();
    public List<System.Action> CloseAction = new List<System.Action> ();

	public bool isClose = true;

	public void PopupPlay(POPUP state){
		// Asking for the state already shown does nothing, so the popup is not reopened and its
		// sound does not replay.
		if (popupState == state) return;		

		SoundMgr.Instance.PlaySE (SoundID.OPEN);

		popupState = state;

		uTools.TweenScale trans = gWindow.GetComponent<uTools.TweenScale> ();

		// Shown before the tween starts so the scale animation is visible; they are hidden again
		// only in PopupTweenEnd after closing, or in popupClose.
		gMask.SetActive (true);
		gWindow.SetActive (true);
		
		if (trans != null) {
			trans.PlayForward ();
		}
	}

	public void OnCloseButton(){
		// While isClose is false the close button is ignored and no actions run.
		if (isClose == false) return;

        //ポップアップ後アクションをすべて処理
        if (CloseAction != null) {
            for (int i = 0; i < CloseAction.Count; i++) {
                if(CloseAction[i] != null){
                    CloseAction[i]();                    
                }
            }
            // Cleared here, so when the closing tween ends PopupTweenEnd finds this list empty and
            // the actions do not run twice.
            CloseAction.Clear();
        }

        //ポップアップ後アクションをすべて処理
        if (CloseSeAction != null) {
            for (int i = 0; i < CloseSeAction.Count; i++) {
                if (CloseSeAction[i] != null) {
                    CloseSeAction[i]();
                }
            }
            CloseSeAction.Clear();
        }

		// Runs after the actions, so they still see the popup marked as open.
		PopupPlayReverse ();
	}

	public void PopupPlayReverse(){		
		if (popupState == POPUP.NONE) return;  

		popupState = POPUP.NONE;

		uTools.TweenScale trans = gWindow.GetComponent<uTools.TweenScale> ();

		if (trans != null) {
			// Without a TweenScale only the state changes; the window and mask stay active.
			trans.PlayReverse ();
		}
	}

	public void PopupTweenEnd(){
        if (popupState != PopupMgr.POPUP.NONE) {
            if (OpenAction != null) {
                for (int i = 0; i < OpenAction.Count; i++) {
                    if (OpenAction[i] != null) {
                        // Open actions run after the opening tween ends, not when PopupPlay is
                        // called.
                        OpenAction[i]();
                    }
                }
                OpenAction.Clear();
            }
        } else {
            gWindow.SetActive(false);
            gMask.SetActive(false);

            if (CloseAction != null) {
                for (int i = 0; i < CloseAction.Count; i++) {
                    if (CloseAction[i] != null) {
                        CloseAction[i]();
                    }
                }
                CloseAction.Clear();
            }
        }
	}

    public void popupClose() {

        // Hides at once with no tween and runs no actions; anything queued earlier stays in the
        // lists for a later open or close.
        if (popupState == POPUP.NONE) return;

        popupState = POPUP.NONE;
        gWindow.SetActive (false);
        gMask.SetActive (false);
    }

    public POPUP popStatus(){
        return popupState;
    }
}

/*
 * Shows one tutorial prompt per GUI pass according to CurrentState and moves to the next stage
 * when stateMachine receives the expected checkpoint count. NEW_GAME advances on 24 and every
 * later stage on 23, one stage per call, until COMPLETE stops drawing; BOOM has neither a prompt
 * nor a transition.
 */
using System;
using UnityEngine;

public partial class TutorialManager : MonoBehaviour {

    public String defaultString = "Default String";
    public String welcomeString = @"Welcome to The Final Lap!!!";
    public String getInstructions = "drag one finger to move your craft";
    public String hover = "hover your fingers to adjust thrust";
    public String shoot = "tap anywhere to shoot!";
    public String boost = "use your boosters or shield to tower over your enemies!";

    [Serializable]
    public enum TutState { COMPLETE = 0, NEW_GAME, GET_CONTROLS, HOVER, SHOOT, BOOST, BOOM };

    [HideInInspector]
    public TutState CurrentState = TutState.GET_CONTROLS;

    /// <summary>
    /// Each stage draws its own string and returns; COMPLETE and BOOM draw nothing.
    /// </summary>
    void OnGUI() {
        if (CurrentState == TutState.COMPLETE) return;
        if (CurrentState == TutState.GET_CONTROLS) { TBoxCore.tbox(getInstructions,15); return; }
        if (CurrentState == TutState.HOVER) { TBoxCore.tbox(hover,15); return; }
        if (CurrentState == TutState.SHOOT) { TBoxCore.tbox(shoot,15); return; }
        if (CurrentState == TutState.BOOST) { TBoxCore.tbox(boost,15); return; }
        if (CurrentState == TutState.NEW_GAME) { TBoxCore.tbox(welcomeString, 15); }
    }

    /// <summary>
    /// Each call advances at most one stage: starting from the default GET_CONTROLS, four calls
    /// with 23 pass through HOVER, SHOOT and BOOST to COMPLETE, and any other count leaves the
    /// state unchanged.
    /// </summary>
    public void stateMachine(int cur_check_points) {
        switch (CurrentState) {
            case TutState.COMPLETE:
                return;
            case TutState.NEW_GAME:
                if (cur_check_points == 24) { CurrentState = TutState.GET_CONTROLS; }
                return;
            case TutState.GET_CONTROLS:
                if (cur_check_points == 23) { CurrentState = TutState.HOVER; }
                return;
            case TutState.HOVER:
                if (cur_check_points == 23) { CurrentState = TutState.SHOOT; }
                return;
            case TutState.SHOOT:
                if (cur_check_points == 23) { CurrentState = TutState.BOOST; }
                return;
            case TutState.BOOST:
                if (cur_check_points == 23) { CurrentState = TutState.COMPLETE; }
                return;
        } 
    }
}

/*
 * Showing the pause dialog sets Time.timeScale to 0 and hiding it sets it back to 1. Each button
 * that leaves the dialog hides it first, so time runs again. Each show sets the sound checkbox
 * from the mute state, and toggling the box sets that state. Restart, home and map each hand off
 * to the game logic or to a state change.
 */
using Client.Common;
using Client.Data;
using Client.GameMain;
using Client.Logic;
using Client.Scene;
using Client.UI.UICommon;
using norroliaClient.Audio;
using UnityEngine;

namespace Client.UI
{
    /// <summary>
    /// Stops the round while it shows: go on, start the mode again, go home or to the level map,
    /// and mute.
    /// </summary>
    public class DlgPause : DlgBase<DlgPause, DlgPauseBehaviour>
    {
        public override string fileName { get { return "DlgPause"; } }
        public override int layer { get { return -4; } }

        public override void RegisterEvent()
        {
            uiBehaviour.m_Button_Play.RegisterClickEventHandler(OnButtonPlayClick);
            uiBehaviour.m_Button_restart.RegisterClickEventHandler(OnButtonRestartClick);
            uiBehaviour.m_Button_Home.RegisterClickEventHandler(OnButtonHomeClick);
            uiBehaviour.m_Button_Map.RegisterClickEventHandler(OnButtonMapClick);
            uiBehaviour.m_Checkbox_Sound.RegisterOnCheckEventHandler(OnCheckboxSoundCheck);
        }

        /// <summary>
        /// Game time stands still while the dialog shows.
        /// </summary>
        public override void SetVisible(bool bVisible)
        {
            base.SetVisible(bVisible);
            // With a scale of 0, scaled-time waits such as WaitForSeconds stop until the dialog
            // hides.
            Time.timeScale = bVisible ? 0f : 1f;
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Reading the mute state on each show keeps the box in step with changes made
            // elsewhere.
            uiBehaviour.m_Checkbox_Sound.bChecked = AudioManager.singleton.IsMuted;
        }

        private bool OnButtonPlayClick(IXUIButton uiButton)
        {
            SetVisible(false);
            return true;
        }

        /// <summary>
        /// A level is played again from its start; any other round is dropped, board and score,
        /// before its mode starts again.
        /// </summary>
        private bool OnButtonRestartClick(IXUIButton uiButton)
        {
            SetVisible(false);
            // Other modes clear the board, returning its tiles to the pool, and reset the player.
            // The new round then starts empty.
            if (GameLogicManager.singleton.GameMode == EnumGameModeType.StepLimited)
            {
                GameLogicManager.singleton.ReStart();
            }
            else
            {
                SceneManager.singleton.Clear();
                PlayerRole.singleton.Reset();
                GameLogicManager.singleton.StartMode(GameLogicManager.singleton.GameMode);
            }
            return true;
        }

        private bool OnButtonHomeClick(IXUIButton uiButton)
        {
            SetVisible(false);
            AudioManager.singleton.PlayMusic(ConfigMgr.singleton.Music_BGM);
            ClientMain.singleton.ChangeGameState(EnumGameState.Start);
            DlgStepLimitGame.singleton.SetVisible(false);
            return true;
        }

        private bool OnButtonMapClick(IXUIButton uiButton)
        {
            // Map runs every home step first, then swaps the login dialog for the level map and
            // start dialogs.
            OnButtonHomeClick(uiButton);
            DlgLogin.singleton.SetVisible(false);
            DlgStepLimitLevel.singleton.SetVisible(true);
            DlgStart.singleton.SetVisible(true);
            return true;
        }

        private bool OnCheckboxSoundCheck(IXUICheckBox uiCheckbox)
        {
            AudioManager.singleton.IsMuted = uiCheckbox.bChecked;
            return true;
        }
    }
}

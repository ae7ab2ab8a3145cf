/*
 * Runs an active round. Entering hides the menus, shows the HUD and board dialogs, deactivates
 * pooled hexagon items and spawns the board. For time-limited mode it then reloads the saved game,
 * and for step-limited mode it loads level data and plays the level intro. Leaving saves progress
 * when the round can be resumed, then tears down items, hovers, the board and the dialogs. Update
 * passes each frame on to SceneManager, since GameStateManager.Update only reaches the current
 * state.
 */
using Client.Common;
using Client.Data;
using Client.Effect;
using Client.Logic;
using Client.Scene;
using Client.UI;
using Client.UI.UICommon;
using Common;
using Effect;
using norroliaClient;
using UnityEngine;
using UnityPlugin;

namespace Client.GameMain
{
    class GameStateMain : GameStateBase
    {
        public override void OnEnter()
        {
            base.OnEnter();
            Singleton<norroliaClient.Audio.AudioManager>.singleton.PlayMusic(ConfigMgr.singleton.Music_BgmInGame);
            // Reset on entry means every round starts from PlayerRole's reset values, whether it
            // is new or restored from a save.
            PlayerRole.singleton.Reset();
            DlgBase<DlgLogin, DlgLoginBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgStart, DlgStartBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgStepLimitLevel, DlgStepLimitLevelBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgTop, DlgTopBehaviour>.singleton.SetVisible(true);
            DlgBase<DlgController, DlgControllerBehaviour>.singleton.SetVisible(true);
            // Pooled items are forced inactive before spawning, so the spawn starts from an idle
            // pool.
            HexagonItemPool.ForceSetAllItemInactive();
            // Spawn(true) runs in every mode; the two mode branches below call Spawn(false) again
            // after their data has been set.
            HexagonSet.singleton.Spawn(true);
            DlgBase<DlgBackGround, DlgBackGroundBehaviour>.singleton.SetVisible(true);
            DlgBase<DlgScene, DlgSceneBehaviour>.singleton.SetVisible(true);
            DlgBase<DlgController, DlgControllerBehaviour>.singleton.uiBehaviour.m_Group_Mask.CachedGameObject.SetActive(true);
            DlgBase<DlgTop, DlgTopBehaviour>.singleton.uiBehaviour.m_Button_Pause.SetVisible(true);
            if (GameLogicManager.singleton.GameMode == EnumGameModeType.TimeLimited)
            {
                // ReadData runs before SetData and Spawn(false), so both of them come after the
                // saved time-limited game has been read.
                GameSaveMgr.Singleton.ReadData(EnumGameModeType.TimeLimited, false);
                SceneManager.singleton.SetData(EnumGameModeType.TimeLimited);
                HexagonSet.singleton.Spawn(false);
            }
            if (GameLogicManager.singleton.GameMode == EnumGameModeType.StepLimited)
            {
                SceneManager.singleton.SetData(EnumGameModeType.StepLimited);
                DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.SetVisible(true);
                HexagonSet.singleton.Spawn(false);
                // The intro animation starts only after the level data is set, the step-limited
                // dialog is shown and the board is spawned.
                DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.PlayStartLevelAnimation();
                DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.uiBehaviour.m_Button_Pause.SetVisible(true);
            }
        }

        public override void OnLeave()
        {
            base.OnLeave();
            // Time-limited rounds are always saved on leave; step-limited rounds are saved, with
            // the second flag true, only when CurrentWin is false, so a won level is not saved
            // here.
            if (GameLogicManager.singleton.GameMode == EnumGameModeType.TimeLimited)
            {
                GameSaveMgr.Singleton.SaveData(true, false);
            }
            if (GameLogicManager.singleton.GameMode == EnumGameModeType.StepLimited && !Client.Logic.GameMode.GameModeStepLimit.Singleton.CurrentWin)
            {
                GameSaveMgr.Singleton.SaveData(true, true);
            }
            // Saving comes first, while the board is still intact; only then are items deactivated
            // and the scene, hover and hexagon-set state cleared.
            HexagonItemPool.ForceSetAllItemInactive();
            DlgBase<DlgTop, DlgTopBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgPause, DlgPauseBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgStepLimitGame, DlgStepLimitGameBehaviour>.singleton.SetVisible(false);
            SceneManager.singleton.Clear();
            HexagonHoverManager.singleton.Clear();
            HexagonSet.singleton.Clear();
            DlgBase<DlgScene, DlgSceneBehaviour>.singleton.SetVisible(false);
            DlgBase<DlgController, DlgControllerBehaviour>.singleton.SetVisible(false);
        }

        public override void Update()
        {
            base.Update();
            SceneManager.singleton.Update();
        }
    }
}

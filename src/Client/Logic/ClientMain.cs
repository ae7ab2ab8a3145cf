using Client.Common;
using Client.GameMain;
using Client.UI;
using Common;

namespace Client.Logic
{
    /// <summary>
    /// Starts the game on the main menu and runs the state machine, the game logic and the UI
    /// each frame.
    /// </summary>
    public class ClientMain : Singleton<ClientMain>
    {
        public void Init()
        {
            CameraManager.singleton.Init();
            ChangeGameState(EnumGameState.Login);
        }

        public void Update()
        {
            GameStateManager.singleton.Update();
            GameLogicManager.singleton.Update();
            UIManager.singleton.Update();
        }

        public void ChangeGameState(EnumGameState eGameState)
        {
            GameStateManager.singleton.ChangeGameState(eGameState);
        }
    }
}

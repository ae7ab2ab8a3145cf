namespace Client.Logic.GameMode
{
    /// <summary>
    /// A game mode: started by Init, told of each placement, updated each frame, ended by Finish.
    /// </summary>
    class GameModeBase
    {
        protected bool m_bStart = false;

        public virtual void Init()
        {
        }

        public virtual void OnEachStepFinish()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void ReStart()
        {
        }

        public virtual void Finish()
        {
            m_bStart = false;
        }
    }
}

using Client.Data;
using Client.UI;
using Common;
using UnityEngine;

namespace Client.Logic
{
    /// <summary>
    /// The tutorial's progress. Outside the tutorial round TutorialStep stands past the last step,
    /// so the play screens' gates let every touch through.
    /// </summary>
    public class TutorialManager : Singleton<TutorialManager>
    {
        private const int STEP_DONE = 6;

        private int m_nTutorialStep = STEP_DONE;
        private int m_nStepLimitTutorialStep = 0;
        private bool m_bHaveChangedDirection = false;
        private bool m_bDelayForSafety = false;
        private int m_nTipSequence = 0;

        public bool IsTutorialFinished { get { return PlayerPrefs.GetInt("IsTutorialFinished", 0) == 1; } }
        public int TutorialStep { get { return m_nTutorialStep; } }
        public int StepLimtTutuorialStep { get { return m_nStepLimitTutorialStep; } }
        public bool HaveChangedDirection { get { return m_bHaveChangedDirection; } }
        public bool delayForSafety { get { return m_bDelayForSafety; } }
        public int TipSequence { get { return m_nTipSequence; } }

        public void OnEachStepFinish() { throw new System.NotImplementedException(); }
        public void StepOneToTwo() { throw new System.NotImplementedException(); }
        public void OnFinishChangedDirection() { throw new System.NotImplementedException(); }
        public void StepFourToFive() { throw new System.NotImplementedException(); }
        public void StepFiveNextNextGood() { throw new System.NotImplementedException(); }
        public void StepFiveNextNextBad() { throw new System.NotImplementedException(); }

        public void SetStepLimitTutorialStepOne() { SetStepLimitTutorialStep(1); }
        public void SetStepLimitTutorialStepTwo() { SetStepLimitTutorialStep(2); }
        public void SetStepLimitTutorialStepThree() { SetStepLimitTutorialStep(3); }
        public void SetStepLimitTutorialStepFour() { SetStepLimitTutorialStep(4); }

        private void SetStepLimitTutorialStep(int nStep)
        {
            m_nStepLimitTutorialStep = nStep;
            DlgTutorial.singleton.ShowTip(MultiLanguageMgr.GetText("StepLimitTutorialStep" + nStep));
        }
    }
}

using Client.Data;
using Client.UI;
using Common;
using System.Collections;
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

        /// <summary>
        /// Starts the classic tutorial at step 1 and shows its hint.
        /// </summary>
        public void StartTutorial()
        {
            m_bHaveChangedDirection = false;
            m_bDelayForSafety = false;
            m_nTipSequence = 0;
            SetTutorialStep(1);
        }

        /// <summary>
        /// Leaving the tutorial round, or finishing it, lets every touch through again.
        /// </summary>
        public void StopTutorial()
        {
            m_nTutorialStep = STEP_DONE;
            DlgTutorial.singleton.SetVisible(false);
        }

        /// <summary>
        /// Counts the placements of step 5.
        /// </summary>
        public void OnEachStepFinish()
        {
            if (m_nTutorialStep == 5)
            {
                m_nTipSequence++;
            }
        }

        public void StepOneToTwo() { SetTutorialStep(2); }
        public void StepFourToFive() { SetTutorialStep(5); }
        public void StepFiveNextNextGood() { FinishTutorial(); }
        public void StepFiveNextNextBad() { FinishTutorial(); }

        /// <summary>
        /// The flip of step 4: the next drag is taken only a moment later, so the tap is not
        /// taken for one.
        /// </summary>
        public void OnFinishChangedDirection()
        {
            m_bHaveChangedDirection = true;
            UnityGameEntry.Instance.StartCoroutine(DelayForSafety());
        }

        /// <summary>
        /// A tap on the hint ends steps 2 and 3, which no move ends.
        /// </summary>
        public void OnTipTapped()
        {
            if (m_nTutorialStep == 2 || m_nTutorialStep == 3)
            {
                SetTutorialStep(m_nTutorialStep + 1);
            }
            // Step 4 teaches the flip, which a group of one tile cannot show.
            while (m_nTutorialStep == 4 && HexagonSet.singleton.ListHexagon.Count < 2)
            {
                HexagonSet.singleton.Spawn(false);
            }
        }

        private IEnumerator DelayForSafety()
        {
            yield return new WaitForSeconds(0.5f);
            m_bDelayForSafety = true;
        }

        private void FinishTutorial()
        {
            PlayerPrefs.SetInt("IsTutorialFinished", 1);
            StopTutorial();
        }

        private void SetTutorialStep(int nStep)
        {
            m_nTutorialStep = nStep;
            DlgTutorial.singleton.ShowTip(MultiLanguageMgr.GetText("TutorialStep" + nStep));
        }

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

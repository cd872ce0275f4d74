/*
 * A selectable scroll-indicator dot with an outer and an inner image. SetOn shows the inner dot
 * when isOn is false, and skips SetActive when it is already in that state.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;


namespace StarChef
{
    public class RevChefChallengeScrollDot : SelectableView
    {
        public GameObject mOutsideDot;
        public GameObject mInsideDot;

        public RevChefChallengeScrollDot()
        {

        }

        public void SetOn(bool isOn)
        {
            bool hideInsideDot = !isOn;
            if (mInsideDot.activeSelf != hideInsideDot)
            {
                mInsideDot.SetActive(hideInsideDot);
            }
        }
    }
}

// This class enables a game object (activated) and disables all
// other game objects in an array

using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Needs at least one element in objects, because the first element's name is read as soon as
    /// the component is enabled.
    /// </summary>
    public class SimpleActivatorMenu : MonoBehaviour
    {
        // An example class to show the assignment
        // of behaviours that can be switched through

        public GUIText camSwitchButton;
        public GameObject[] objects;


        /// <summary>
        /// Index into objects of the entry that NextCamera last left active.
        /// </summary>
        private int m_CurrentActiveObject;


        private void OnEnable()
        {
            // Active object starts from first in array
            m_CurrentActiveObject = 0;
            // Only the label is reset here; which objects are active is not changed until
            // NextCamera runs.
            camSwitchButton.text = objects[m_CurrentActiveObject].name;
        }


        public void NextCamera()
        {
            // Wraps back to the first entry: with three objects, index 2 moves to 0.
            int nextActiveObject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

            for (int i = 0; i < objects.Length; i++)
            {
                // Every entry is set, including the chosen one, so after the loop exactly one
                // object is active.
                objects[i].SetActive(i == nextActiveObject);
            }

            m_CurrentActiveObject = nextActiveObject;
            camSwitchButton.text = objects[m_CurrentActiveObject].name;
        }
    }
}

/*
 * Runs a timed action on each configured target object, starting every timer once in Awake.
 * Activate, Deactivate and ReloadLevel each run as a coroutine that waits the entry's delay and
 * then acts. Destroy instead hands the delay to Unity's delayed Destroy. The coroutines belong to
 * this component, so disabling or destroying its object before a delay ends cancels the pending
 * actions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Utility
{
    // This class can be attached to a game object to enable, disable or destroy it after a certain amount of time.
    // It has a list of target objects and a delay value for each target. There is also a setting for the desired
    // action to be taken when the timer elapses.
    public class TimedObjectActivator : MonoBehaviour
    {
        // Just a type to contain an action enum (activate, disable etc)
        // and a float for the delay after which it will be performed
        [Serializable]
        public class Entry
        {
            public GameObject target;   // the target object to activate etc
            public Action action;       // the action to perform on the target
            public float delay;         // the delay before performing it
        }

        // Just a type to hold a list of the above entries, because Unity 4 doesn't
        // handle lists that need to be editable in the inspector very well.
        [Serializable]
        public class Entries
        {
            public Entry[] entries;    // An array of entires, i.e. a list of targets and their actions.
        }


        /// <summary>
        /// Its entries array is filled from the inspector and is read only once, in Awake.
        /// </summary>
        public Entries entries = new Entries(); // The instance of all the entries that this object will handle
        public enum Action   // The actions that can be performed
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call,
        }

        /// <summary>
        /// Awake runs before Start, so the delays count from the moment this object is created or
        /// first enabled.
        /// </summary>
        private void Awake()
        {
            // Iterate through all the entries and start a timer on each.
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;
                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;
                    case Action.Destroy:
                        // Unity's Destroy takes the delay itself, so no coroutine is needed for
                        // this action.
                        Destroy(entry.target, entry.delay);
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }


        private System.Collections.IEnumerator Activate(Entry entry)
        {
            // WaitForSeconds uses scaled time, so a zero timeScale holds the action back.
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }


        private System.Collections.IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }


        private System.Collections.IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // Reloads by name the first scene in the list of loaded scenes, not necessarily the
            // scene this object belongs to.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }


    }
}

/*
 * On click, passes the inspector-set i to applicationVariable.StaticSetState.
 */
using UnityEngine;

    public class setAppState : MonoBehaviour {

        public int i;

        void OnClick() {
            applicationVariable.StaticSetState(i);
        }
    }

// Stand-in replacement of the AI behaviour framework's AIBehaviors: keeps the name of the active state.
using UnityEngine;

namespace AIBehavior
{
    public class AIBehaviors : MonoBehaviour
    {
        /// <summary>The name of the active state; null until a state is chosen.</summary>
        public string ActiveStateName { get; private set; }

        public void ChangeActiveStateByName(string name)
        {
            ActiveStateName = name;
        }
    }
}

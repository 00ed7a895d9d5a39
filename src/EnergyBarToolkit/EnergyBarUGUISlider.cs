/*
 * Caches the scene's EnergyBar components once at Start, then walks that cached array whenever
 * OnValueChanged is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EnergyBarToolkit
{
    public class EnergyBarUGUISlider : MonoBehaviour
    {
        private EnergyBar[] allBars;

        private void Start()
        {
            // Searched only once, so bars created later are not included; OnValueChanged needs
            // this to have run first.
            allBars = FindObjectsOfType<EnergyBar>();

        }



        public void OnValueChanged()
        {
            for (int i = 0; i < allBars.Length; i++)
            {
                EnergyBar b = allBars[i];

            }

        }
    }
}

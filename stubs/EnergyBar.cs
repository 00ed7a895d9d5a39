// Stand-in replacement of Energy Bar Toolkit's EnergyBar: a component holding the value a bar shows.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    /// <summary>The value the bar shows (coins, diamonds, score, hero level, health).</summary>
    public int valueCurrent;
}

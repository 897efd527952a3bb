using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    /// <summary>
    /// The elixir icons earned along the damage-rate line; the result screen flies the active ones
    /// to its gauge.
    /// </summary>
    public class AchievedDamageRateLine : MonoBehaviour
    {
        public List<Image> Elixirs = new List<Image>();
    }
}

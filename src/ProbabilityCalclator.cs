using System.Collections.Generic;

/// <summary>
/// Random decisions.
/// </summary>
public static class ProbabilityCalclator
{
    /// <summary>
    /// True with a probability of percent / 100.
    /// </summary>
    public static bool DetectFromPercent(float percent)
    {
        return UnityEngine.Random.Range(0f, 100f) < percent;
    }

    /// <summary>
    /// Picks one key, with its value as the weight.
    /// </summary>
    public static T DetermineFromDict<T>(Dictionary<T, float> weights)
    {
        float total = 0;
        foreach (float w in weights.Values)
        {
            total += w;
        }

        float r = UnityEngine.Random.Range(0f, total);
        T picked = default(T);
        foreach (var pair in weights)
        {
            // A weight of 0 is never picked; a draw of exactly the total goes to the last weighted key.
            if (pair.Value <= 0)
            {
                continue;
            }
            picked = pair.Key;
            if (r < pair.Value)
            {
                break;
            }
            r -= pair.Value;
        }
        return picked;
    }
}

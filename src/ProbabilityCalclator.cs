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
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Picks one key, with its value as the weight.
    /// </summary>
    public static T DetermineFromDict<T>(Dictionary<T, float> weights)
    {
        throw new System.NotImplementedException();
    }
}

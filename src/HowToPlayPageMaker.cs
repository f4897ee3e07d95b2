using UnityEngine;

/// <summary>
/// Builds the how-to-play pages.
/// </summary>
public class HowToPlayPageMaker : MonoBehaviour
{
    [SerializeField]
    private int _rowCount;
    public int rowCount { get { return _rowCount; } }
}

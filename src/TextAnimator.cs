/// <summary>
/// One line of a typed story: mTextAnim waits waitAtStart seconds, then types MSGText.
/// </summary>
[System.Serializable]
public class TextAnimator
{
    public string MSGText;
    public float waitAtStart;
}

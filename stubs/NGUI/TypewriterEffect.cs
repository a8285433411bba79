// Stand-in for NGUI's TypewriterEffect: reveals its label's text a character at a time on the
// game clock (charsPerSecond, with extra pauses after a sentence end and a line break), never
// cutting a markup code. It starts over with the label's current text when enabled or reset;
// Finish shows the whole text at once. When the text is complete it runs onFinished.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public float delayOnPeriod = 0f;
    public float delayOnNewLine = 0f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private UILabel mLabel;
    private string mFullText = string.Empty;
    private int mOffset;
    private float mTime;
    private float mNextChar;
    private bool mReset = true;
    private bool mActive;

    /// <summary>Whether the text is still being revealed.</summary>
    public bool isActive
    {
        get { return mActive; }
    }

    /// <summary>Starts revealing the label's current text from its first character (the text being revealed before is dropped).</summary>
    public void ResetToBeginning()
    {
        mActive = true;
        Begin();
    }

    /// <summary>Shows the whole text now and runs onFinished (if it was being revealed).</summary>
    public void Finish()
    {
        if (!mActive)
            return;
        mActive = false;
        if (!mReset && label != null)
            label.text = mFullText;
        mReset = false;
        mOffset = mFullText.Length;
        EventDelegate.Execute(onFinished);
    }

    private UILabel label
    {
        get
        {
            if (mLabel == null)
                mLabel = GetComponent<UILabel>();
            return mLabel;
        }
    }

    protected virtual void OnEnable()
    {
        mReset = true;
        mActive = true;
    }

    protected virtual void Update()
    {
        if (!mActive)
            return;
        if (mReset)
            Begin();
        mTime += Time.unscaledDeltaTime;
        Reveal();
    }

    /// <summary>Takes the label's text as the text to reveal and empties the label.</summary>
    private void Begin()
    {
        mReset = false;
        mFullText = label != null ? label.text : string.Empty;
        mOffset = 0;
        mTime = 0f;
        mNextChar = 0f;
        if (label != null)
            label.text = string.Empty;
    }

    private void Reveal()
    {
        bool encoded = label != null && label.supportEncoding;
        int before = mOffset;
        while (mOffset < mFullText.Length && mTime >= mNextChar)
        {
            if (encoded)
            {
                int symbol;
                while ((symbol = NGUIText.SymbolLength(mFullText, mOffset)) > 0)
                    mOffset += symbol;
                if (mOffset >= mFullText.Length)
                    break;
            }
            char c = mFullText[mOffset];
            ++mOffset;
            float delay = charsPerSecond > 0 ? 1f / charsPerSecond : 0f;
            if (c == '\n')
                delay += delayOnNewLine;
            else if ((c == '.' || c == '!' || c == '?') && (mOffset >= mFullText.Length || char.IsWhiteSpace(mFullText[mOffset])))
                delay += delayOnPeriod;
            mNextChar += delay;
        }
        if (encoded)
        {
            // Codes right after the revealed part (a closing [-] or [/b]) are shown with it.
            int symbol;
            while ((symbol = NGUIText.SymbolLength(mFullText, mOffset)) > 0)
                mOffset += symbol;
        }
        if (mOffset != before && label != null)
            label.text = mFullText.Substring(0, mOffset);
        if (mOffset >= mFullText.Length)
        {
            mActive = false;
            EventDelegate.Execute(onFinished);
        }
    }
}

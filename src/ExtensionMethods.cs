/*
 * Resizes a TextMesh so its rendered text fits the bounds of a Collider on the same object, and
 * does nothing when there is none. The character size is first grown in 10% steps while the text
 * is clearly smaller than the box. Without rowSplit, it is then shrunk in 10% steps. With
 * rowSplit, the text is rewrapped into lines from size 1, shrinking 5% per pass until both width
 * and height fit. Sizes are measured from renderer bounds, which follow each change to text or
 * size.
 */
using UnityEngine;

static class ExtensionMethods
{
    public static void AdjustTextSize(this TextMesh toAdjust, bool rowSplit, bool hasWhiteSpaces)
    {
        if (toAdjust.GetComponent<Collider>() != null)
        {
            Renderer rend = toAdjust.GetComponent<Renderer>();
            Vector3 colliderBound = toAdjust.GetComponent<Collider>().bounds.size;
            float initialCharacterSize = toAdjust.characterSize;
            string word = toAdjust.text;

            // Grows only while both sides have room for a further 10%. For a box 10 wide, text 4
            // wide grows to 4.4, 4.84 and onward to 9.43, where 9.43 × 1.1 no longer fits under
            // 10. Empty text has no size to grow, so it is left as it is.
            while (rend.bounds.size.x > 0 && rend.bounds.size.x * 1.1f < colliderBound.x && rend.bounds.size.y * 1.1f < colliderBound.y)
            {
                toAdjust.characterSize = toAdjust.characterSize * 1.1f;
            }

            if (!rowSplit)
            {
                // Shrinks while the width or the height exceeds the box by more than about 11%.
                while (rend.bounds.size.x * 0.9f > colliderBound.x || rend.bounds.size.y * 0.9f > colliderBound.y)
                {
                    toAdjust.characterSize = toAdjust.characterSize * 0.9f;
                }
            }
            else
            {
                // Starts again from size 1, so any growth above is discarded.
                initialCharacterSize = toAdjust.characterSize = 1;
                string[] words = word.Split(' ');
                // Without spaces, every character becomes a unit, and units are joined with no
                // separator.
                if (!hasWhiteSpaces)
                {
                    char[] letters = word.ToCharArray();
                    words = new string[letters.Length];
                    for (int i = 0; i < words.Length; i++)
                        words[i] = letters[i].ToString();
                }
                bool wordMax = false;
                float characterSizeReserve = toAdjust.characterSize;
                do
                {
                    do
                    {
                        wordMax = false;
                        toAdjust.characterSize = characterSizeReserve;
                        int i = 1;
                        toAdjust.text = words[0];
                        string helpText = toAdjust.text;
                        string textDisplayed = string.Empty;

                        while (i < words.Length)
                        {
                            int cnt = 0;
                            // Adds units until the line is wider than the box. The last unit added
                            // may overflow, so helpText keeps the line as it was before that unit.
                            while (rend.bounds.size.x < colliderBound.x && i < words.Length)
                            {
                                helpText = toAdjust.text;
                                toAdjust.text = toAdjust.text + (hasWhiteSpaces ? " " : string.Empty) + words[i];
                                i++;
                                cnt++;
                            }
                            // No unit could be added, because one unit alone is already wider than
                            // the box. wordMax forces another pass at a smaller size.
                            if (cnt == 0)
                            {
                                wordMax = true;
                                break;
                            }
                            if (i < words.Length)
                            {
                                // The unit that overflowed moves to the start of the next line.
                                toAdjust.text = words[i - 1];
                                textDisplayed = textDisplayed + helpText + "\n";
                            }
                            else if (i == words.Length)
                            {
                                // If the final line overflows, its last unit gets a line of its
                                // own.
                                if (rend.bounds.size.x > colliderBound.x)
                                {
                                    toAdjust.text = words[words.Length - 1];
                                    textDisplayed = textDisplayed + helpText + "\n";
                                }
                            }
                        }
                        toAdjust.text = textDisplayed + toAdjust.text;

                        // Each retry is 5% smaller: 1, then 0.95, then 0.9025. Passes repeat while
                        // the text is too tall, too wide, or has a unit that cannot fit.
                        characterSizeReserve = characterSizeReserve * 0.95f;
                        
                    } while (rend.bounds.size.y > colliderBound.y);

                } while (rend.bounds.size.x > colliderBound.x || wordMax);

            }
        }
    }
}

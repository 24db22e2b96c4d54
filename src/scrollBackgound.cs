using UnityEngine;

/// <summary>
/// Scrolls the background texture by the character's speed so the repeating image seems to move.
/// </summary>
public class scrollBackgound : MonoBehaviour
{
    public stick_controll stickMan;
    private float pos;
    private float currentPos;
    // Start is called before the first frame update
    void Start()
    {
        pos = 0.5f;
    }

    /// <summary>
    /// Offset wraps into [0,1): at pos 0.999 and speed 2, pos becomes 1.001 and then 0.001; the
    /// texture shift is pos - 0.5.
    /// </summary>
    private void Update()
    {
        if (stickMan.flipVal > 0)
        {
            pos += stickMan.speed * 0.001f;
            if (pos >= 1)
            {
                pos -= 1;
                currentPos = pos;
            }
            GetComponent<Renderer>().material.mainTextureOffset = new Vector2(pos - 0.5f, 0);
        }
    }
}

/*
 * Plays a 3x3 sprite-sheet explosion by moving the main texture offset one cell per step, tints
 * the frames, then destroys its object.
 */
using UnityEngine;

public class ExplosionEffect : MonoBehaviour
{
    int times = 0;
    float timeLeft = 0.0f;
    /// <summary>
    /// This is shorter than any frame time, so a step happens on every second Update.
    /// </summary>
    float timeMax = 0.001f;
    float frameWidth = 0.33f;
    float frameHeight = 0.33f;
    int frame = 0;

    void Start()
    {
        timeLeft = timeMax;
        times++;
    }

    void Update()
    {
        playAn();
    }




    void playAn()
    {
        if (frame >= 0)
        {
            if (timeLeft > 0)
            {
                timeLeft -= Time.deltaTime;
            }
            else
            {
                timeLeft = timeMax;
                frame++;
                // Frame n maps to column n%3 and row n/3, counted from the top. Frame 4 gives the
                // offset (0.33, 1-0.33-0.33 = 0.34).
                int column = frame % 3;
                int row = frame / 3;
                float offsetX = column * frameWidth;
                float offsetY = row * frameHeight;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetX, 1 - offsetY - frameHeight));
                // After frame 8 is shown, frame becomes -100, and the next Update takes the else
                // branch and destroys the object.
                if (frame >= 8)
                {
                    frame = -100;
                }
                // Frames 6 and up (the last one now marked -100) fade to alpha 0.3, frames up to 2
                // are dimmed, and the rest are full white.
                if (frame >= 6 || frame < 0)
                {
                    renderer.material.color = new Color(0.7f, 0.7f, 0.7f, 0.3f);
                }
                else if (frame <= 2)
                {
                    renderer.material.color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
                }
                else
                {
                    renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
                
            }
        }
        else
        {
            Destroy(gameObject, 0.01f);
        }
    }
}

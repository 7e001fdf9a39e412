/*
 * Plays a frame animation on this object's Image. Frames are loaded from Resources by numbered
 * names or handed in as a list. play shows the object and starts playback, and Update moves one
 * frame whenever more than 1/fps seconds have built up. A non-looping run halts on its last frame.
 * A looping run with a positive interval hides itself and replays after that many seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SpriteAnimation : MonoBehaviour
{
    private Image imgSource;

	/// <summary>
	/// 精灵帧
	/// </summary>
	private List<Sprite> spriteFrame;

    private GameObject obj;

    private int curFrame = 0;

    private float delta = 0f;

    private int countFrame = 0;

    private float fps = 20f;

    private float interval;

    private bool isPlaying = false;

    private bool isLoop;

    public void InitSpriteFrame(string path, string name, int count,bool loop = true, int setfps = 20)
    {
        delta = 0;
        countFrame = 0;
        curFrame = 0;
        imgSource = GetComponent<Image>();
        obj = gameObject;
        fps = setfps;
        isLoop = loop;
		
		spriteFrame = new List<Sprite>();
		
		for (int i = 0; i < count; i++)
		{
			// Names are numbered from 1, so count 3 loads name1, name2 and name3 after path;
			// missing sprites are skipped and the list can be shorter than count.
			string realPath = path + name + (i + 1);
			
			Sprite insSprite = Resources.Load(realPath, typeof(Sprite)) as Sprite;
			
			if (null != insSprite)
			{
				spriteFrame.Add(insSprite);
			}
		}
	}
	
	/// <summary>
	/// The list is kept by reference, and unlike the other overload this one sets interval but does
	/// not reset the frame counters.
	/// </summary>
	public void InitSpriteFrame(List<Sprite> spriteFrames,bool loop = true, int setfps = 20 ,float intrvl = 0f)
	{
		imgSource = GetComponent<Image>();
		obj = gameObject;
		fps = setfps;
		isLoop = loop;
		interval = intrvl;
		
		spriteFrame = spriteFrames;
		
	}

    void Update()
    {
        if (isPlaying)
        {
            delta += Time.deltaTime;
            // delta goes back to 0 instead of being reduced, so leftover time is dropped and
            // frames can come slightly slower than fps.
            if (delta > (1.0f/fps))
            {
                delta = 0;
                countFrame++;
                if (countFrame >= spriteFrame.Count)
                {
                    if (!isLoop)
                    {
                        isPlaying = false;
                        return;
                    }
			
                    if(interval > 0f)
					{
						stop();
						// stop hides the object and cancels any earlier pending play; Invoke
						// schedules play after interval seconds, and play starts again at frame 0.
						Invoke("play",interval);
						return;
					}
                }
                // Looping without an interval lets countFrame keep growing while the modulo wraps:
                // with 5 frames, countFrame 7 shows frame 2.
                curFrame = (countFrame) % spriteFrame.Count;
        }

        SetSprite(curFrame);
        }
    }

	public int GetFrameCount(){
		return curFrame;
	}
	
    private void SetSprite(int index)
    {
        imgSource.sprite = spriteFrame[index];
    }

    public void play()
    {
		gameObject.SetActive (true);
		isPlaying = true;
        curFrame = 0;
    }

    public void stop()
    {
        isPlaying = false;
        curFrame = 0;
        countFrame = 0;
	
		CancelInvoke("play");
		gameObject.SetActive(false);
    }
	
	/// <summary>
	/// Unlike stop, this leaves any pending play scheduled by Invoke in place.
	/// </summary>
	public void stopForNextLoop(){
		 isPlaying = false;
        curFrame = 0;
        countFrame = 0;
		
        gameObject.SetActive(false);
	}

    public void pause()
    {
        isPlaying = false;
    }

    public void resume()
    {
		isPlaying = true;
    }
}

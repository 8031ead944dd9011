/*
 * A two-stage rotating puzzle driven by one button. Each press toggles rotation, and count records
 * the stage: 0 turns item1, 1 turns item2 at double speed, and -1 holds while the ball is moving.
 * Stopping item1 near upside down sends the ball to item2, and stopping item2 in the right range
 * sends the ball to this object's position and wins.
 */
using UnityEngine;
using DG.Tweening;

public class Level364 : LevelBase
{
    public AudioClip moveAudio;
    public AudioSource rollAudio;
    public float turnSpeed = 10;
    public bool moving;
    public ButtonExtended btn;
    public Transform ball;
    public Transform item1;
    public Transform item2;
    public Transform item2BallPos;
    public int count;
	void Start () 
    {
        btn.onPress.AddListener(()=>{
            if (over)
                return;
            moving = !moving;
            if (!moving)
            {
                rollAudio.Stop();
                if (count == 0)
                {
                    // After ClampAngle_180 the angle must be above 170 or below -170, a 20-degree
                    // window around 180.
                    if (item1.localRotation.eulerAngles.z.ClampAngle_180() > 170f || item1.localRotation.eulerAngles.z.ClampAngle_180() < -170f)
                    {
                        rollAudio.Stop();
                        moveAudio.Play();
                        btn.interactable = false;
                        count = -1;
                        // Copying item1's rotation makes item2 start from the angle where item1
                        // stopped.
                        item2.localRotation = item1.localRotation;
                        ball.DOMove(item2BallPos.position,1f).OnComplete(()=>{
                            ball.SetParent(item2,true);
                            count = 1;
                            btn.interactable = true;
                        });
                    }
                }
                else if (count == 1)
                {

                    // Winning needs the clamped angle strictly between 45 and 67; stopping at 70
                    // does nothing, and the next press resumes turning.
                    if (item2.localRotation.eulerAngles.z.ClampAngle_180() > 45f)
                    {
                        if (item2.localRotation.eulerAngles.z.ClampAngle_180() < 67)
                        {
                            rollAudio.Stop();
                            moveAudio.Play();
                            btn.interactable = false;
                            count = -1;
                            ball.DOMove(transform.position,1f).OnComplete(()=>{
                                Win();
                            });
                        }
                    }
                }
            }
            else
                rollAudio.Play();
        });
	}
	void Update () 
    {
        if (moving)
        {
            if (count == 0)
            {
                item1.localRotation = Quaternion.Euler(0,0,item1.localRotation.eulerAngles.z + turnSpeed * Time.deltaTime);
            }
            else if (count == 1)
            {

                // With turnSpeed 10, item2 turns 20 degrees a second against item1's 10.
                item2.localRotation = Quaternion.Euler(0,0,item2.localRotation.eulerAngles.z + turnSpeed * 2 * Time.deltaTime);
            }
        }
	}
}

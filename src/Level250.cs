/*
 * Two coroutines keep firing projectiles until the shared over flag is set. Black's shots travel
 * right along x, and each one that reaches "blue" removes one health bar. Blue's shots travel
 * along bluePos's right direction. The shield absorbs them with a flash, and borders destroy them.
 * The chandelier swings on its first hit and falls with a win on a later hit. Setting over ends
 * both loops and makes the hit handlers ignore further hits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level250 : LevelBase
{
    public AudioClip fallAudio, sallanAudio, shieldAudio, fireAudio;

    /// <summary>
    /// Health is decremented before indexing healthBars. Starting from 3, the bars turn off at
    /// indices 2, 1 and 0, so healthBars needs at least that many entries.
    /// </summary>
    public int health = 3;
    public TriggerEmitter firePrefab;
    public AnimationCurve chandelierCurve;
    public float blackShootRatio = 3;
    public float blueShootRatio = 2;
    public float fireSpeed = 200;

    public GameObject[] healthBars;
    public Image shield;
    public RectTransform chandelier;
    public int hitCount;
    public RectTransform blackPos, bluePos;

    private void Start() {
        StartCoroutine(BlackHit());
        StartCoroutine(BlueHit());
    }

    private IEnumerator BlackHit()
    {
        while (true) {
            // Each loop waits before checking over. The first shot therefore comes one interval
            // after Start, and a loop exits up to one interval after the level ends.
            yield return new WaitForSeconds(blackShootRatio);

            if(over) {
                break;
            }

            fireAudio.Play();

            TriggerEmitter newFire = Instantiate(firePrefab, blackPos.position, Quaternion.identity, this.transform);
            // SetRelative moves the shot 5000 units from its start at fireSpeed units per second.
            // SetId tags the tween with the shot's GameObject so DOTween.Kill can find it.
            newFire.GetComponent<RectTransform>().DOAnchorPosX(5000, fireSpeed, false)
                .SetSpeedBased(true).SetRelative(true).SetId(newFire.gameObject);
            newFire.OnTriggerEnter2d.AddListener((coll) => {
                if(coll.name == "blue") {
                    if(over) {
                        return;
                    }
                    // The tween is killed before Destroy so that it no longer drives a destroyed
                    // RectTransform.
                    DOTween.Kill(newFire.gameObject);
                    Destroy(newFire.gameObject);
                    health--;
                    healthBars[health].SetActive(false);

                    // When health reaches zero, over is set before Res runs. Both coroutines and
                    // later "blue" hits then stop acting.
                    if(health == 0) {
                        coll.enabled = false;
                        over = true;
                        Res(0f);
                    }
                }
            });
        }
    }

    private IEnumerator BlueHit()
    {
        while (true) {
            yield return new WaitForSeconds(blueShootRatio);

            if(over) {
                break;
            }

            fireAudio.Play();

            TriggerEmitter newFire = Instantiate(firePrefab, bluePos.position, Quaternion.identity, this.transform);
            // The shot is turned to face bluePos's right direction, and the relative move below
            // uses that same direction scaled to 5000.
            newFire.transform.right = bluePos.transform.right;
            newFire.GetComponent<RectTransform>().DOAnchorPos(((Vector2)bluePos.transform.right) * 5000, fireSpeed, false)
                .SetRelative(true).SetSpeedBased(true).SetId(newFire.gameObject);
            newFire.OnTriggerEnter2d.AddListener((coll) => {
                if(coll.name == "shield") {
                    if(over) {
                        return;
                    }
                    DOTween.Kill(newFire.gameObject);
                    Destroy(newFire.gameObject);
                    // Killing the shield's tagged tween first makes each block restart a fresh 0.5
                    // second fade from opaque white to transparent.
                    DOTween.Kill(shield);
                    shield.color = Color.white;
                    shield.DOColor(new Color(1, 1, 1, 0), 0.5f).SetId(shield);
                    shieldAudio.Play();
                }
                else if(coll.name.Contains("border")) {
                    DOTween.Kill(newFire.gameObject);
                    Destroy(newFire.gameObject);
                }
                else if(coll.name == "chandlier") {
                    DOTween.Kill(newFire.gameObject);
                    Destroy(newFire.gameObject);

                    // The first chandelier hit sets hitCount to 1 and swings the chandelier to -5
                    // degrees. chandelierCurve shapes that motion.
                    if(hitCount == 0) {
                        sallanAudio.Play();
                        hitCount = 1;
                        coll.transform.DORotate(Vector3.forward * -5, 1, RotateMode.Fast)
                            .SetEase(chandelierCurve);
                    }
                    else if(!GetComponent<Animator>().enabled) {
                        fallAudio.Play();
                        over = true;
                        GetComponent<Animator>().enabled = true;
                        Win(transform, 2f);
                    }
                }
            });
        }
    }
}

/*
 * Tracks each ball's outcome in a pooled shooting game. Passing the Net trigger counts a basket.
 * After a miss, the first Floor contact spends a life or ends the game, depending on PlayerPrefs
 * mode strings, and the ball despawns one second later. Scores and lives live in statics shared by
 * every ball.
 */
using UnityEngine;
using System.Collections;

public class BallScript : MonoBehaviour {

    public static int LevelNumber = 1;

    
    public static int scoreCount=0;
    public static BallScript instance;


    public static bool isReady = true;
    private bool isCollidedToFloor; 
    private bool basket;

    public static int BallLeft = 5;

    public GameObject ParticleEffect;
    public bool flag = true;

	// Use this for initialization
	void Start ()
    {
        instance = this;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Resets the per-ball flags when the pool reuses this object, so a recycled ball is judged
    /// afresh.
    /// </summary>
    void OnSpawned()
    {
        flag = true;
        isCollidedToFloor = false;
        basket = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        isReady = true;
        if (collision.collider.CompareTag("Floor"))
        {
            // Only the first floor contact counts; later bounces are ignored until the ball is
            // spawned again.
            if (!isCollidedToFloor)
            {
                if (basket == false)
                {
                    if (PlayerPrefs.GetString("LivesRemain") == "Selected")
                    {
                        BallLeft--;
                    }
                    if(PlayerPrefs.GetString("UmissUloose") == "Selected")
                    {
                        BasketBallPlayer2.isGameOver = true;
                    }
                    // With five balls in lives mode, the fifth miss takes BallLeft from 1 to 0 and
                    // ends the game.
                    if (BallLeft == 0) 
                    {
                        BasketBallPlayer2.isGameOver = true;
                    }
                }
                isCollidedToFloor = true;
                StartCoroutine(DestroyBall(1));

            }

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Net"))
        {
            
            GameObject.Find("tk2dCamera0").GetComponent<AudioController>().playHitSound();
            BasketBallPlayer2.instance.changePlayerPos = true;
            Instantiate(ParticleEffect, transform.position, transform.rotation); 
            basket = true;
            // scoreCount is static, so it sums the baskets of all balls.
            scoreCount++;
            if (PlayerPrefs.GetString("Tutorial") == "Selected" && scoreCount == 20)
            {
                UIManager.TutorialComplete = true;
            }
        }
        if (other.CompareTag("Otherthannet"))
        {
            GameObject.Find("tk2dCamera0").GetComponent<AudioController>().playMissSound();
           Debug.Log("miss");
        }
    }

    IEnumerator DestroyBall(float time)
    {
        yield return new WaitForSeconds(time);
        PoolManager.Pools["Ball"].Despawn(transform);
    }
}

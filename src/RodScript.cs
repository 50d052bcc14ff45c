/*
 * Animates the fishing rod. On the cast event it plays the throw animation and, two seconds later,
 * swaps the static string object for the live LineRenderer. Every frame it pins the line's points
 * to the rod's transforms plus the catch point. It also mirrors the game manager's reel press flag
 * onto the reel and rotor tweens and the animator's parameters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;

public class RodScript : MonoBehaviour
{
    public GameObject fishingRodString;
    public RodGearSetScriptable rodSetData;
    public TweenRotation reelTrandform;
    public TweenRotation rotorTransform;
    public Transform[] linerenderPoints;
    public Transform fishCaughtPoint;
    private Animator animator;
    private LineRenderer lineRenderer;


    private GameManagerFishGame gameManager;

    private void OnEnable()
    {
        GameManagerFishGame.onCastButtonClick += ThrowBait;
    }

    private void OnDisable()
    {
        GameManagerFishGame.onCastButtonClick -= ThrowBait;
    }

    void Awake()
    {
        animator = GetComponent<Animator>();
        lineRenderer = GetComponent<LineRenderer>();
        SetUpLineRenderer();   
    }

    private void Start()
    {
        // Fetched in Start because the game manager assigns Instance in its own Awake.
        gameManager = GameManagerFishGame.Instance;
    }

    private void SetUpLineRenderer()
    {
        for (int i = 0; i < linerenderPoints.Length; i++)
        {
            lineRenderer.SetPosition(i, linerenderPoints[i].position);
        }
        // The catch point always takes index 6, so the LineRenderer needs at least seven
        // positions, and a seventh entry in linerenderPoints would be overwritten.
        lineRenderer.SetPosition(6, fishCaughtPoint.position);
    }

    // Update is called once per frame
    void Update()
    {
        SetUpLineRenderer();
        reelTrandform.enabled = gameManager.isReelButtonPressed;
        rotorTransform.enabled = gameManager.isReelButtonPressed;
        animator.SetBool("reel", gameManager.isReelButtonPressed);
        animator.SetBool("left", gameManager.isReelButtonPressed);
    }

    private void ThrowBait()
    {
        animator.SetTrigger("throw");
        StartCoroutine(EnableLineRenderer());
    }

    IEnumerator EnableLineRenderer()
    {
        // The delay gives the throw animation time to play before the rendered line replaces the
        // string object.
        yield return new WaitForSeconds(2f);
        lineRenderer.enabled = true;
        fishingRodString.SetActive(false);
    }
}

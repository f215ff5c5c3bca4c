/*
 * Drives the apple charge meter. currentCharge is 0 when the bar is full and falls toward -1 as
 * charges are spent, and in this class every change to it is a HOTween tween. Apple and yak-flip
 * signals refill it, the static DoCharge spends it through the one registered instance, and
 * FixedUpdate copies the value into the fill sprite's clip rect on every physics step. A disco
 * apple stops spending and cycles the fill colours until its deactivate signal arrives, while a
 * failed charge starts a short flashing coroutine.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

public class Charge : MonoBehaviour
{
    [SerializeField] private tk2dClippedSprite Fill;
    [SerializeField] private tk2dSpriteAnimator AppleAnimation;
    private Shaker ShakeEffect;
    public float currentCharge;

    private const float CHARGE_AMOUNT = 0.2f;
    private const float COLLECTABLE_CHARGE_AMOUNT = 0.1f;
    private const float FAILED_FLASH_TIME = 0.8f;
    /// <summary>
    /// Awake assigns this, and the last Charge to wake wins; DoCharge and ChargeEnabled read
    /// through it, so one Charge must have woken first.
    /// </summary>
    private static Charge _instance;
    public static Signal ON_CHARGE = new Signal();
    public static Signal ON_CHARGE_FAILED = new Signal();

    private static Color INVISIBLE = new Color(1f, 1f, 1f, 0f);
    private static Color VISIBLE = new Color(1f, 1f, 1f, 1f);
    private bool _isVisible = true;
    /// <summary>
    /// Makes Flashing toggle visibility only on every second frame rather than every frame.
    /// </summary>
    private int _flashCounter;

    private Rect _clipRect = new Rect(0, 0, 1f, 1f);

    private bool _isDiscoActive = false;
    public static List<Color> DISCO_COLORS = new List<Color>()
    {
        new Color(1,0,0,1),
        new Color(0,1,0,1),
        new Color(1,0.5f,0,1),
        new Color(1,1,0,1)
    };
    /// <summary>
    /// Static, so the colour-cycle position carries over between instances.
    /// </summary>
    private static int _discoIndex = 0;
    private static int _discoCounter = 0;

    private void Awake()
    {
        _instance = this;
        ShakeEffect = (Shaker)gameObject.AddComponent(typeof(Shaker));
        AppleCollectable.ON_COLLECTED.Add(gameObject, "OnAppleCollected");
        BadAppleCollectable.ON_COLLECTED.Add(gameObject, "OnBadAppleCollected");
        DiscoAppleCollectable.ON_COLLECTED.Add(gameObject, "OnDiscoAppleCollected");
        DiscoAppleCollectable.ON_DEACTIVATE.Add(gameObject, "OnDiscoAppleDeactivate");
        YakController.ON_YAK_FLIPPED_SIGNAL.Add(gameObject, "OnYakFlipped");
    }

    private void OnAppleCollected()
    {
        ChargeUpBar(CHARGE_AMOUNT);
    }

    bool _isTweening = false;
    void OnYakFlipped(int count)
    {
        _isTweening = true;
        HOTween.To(AppleAnimation.gameObject.transform, 0.5f, new TweenParms()
                                                            .Prop("rotation", new Vector3(0, 0, 360))
                                                            .OnComplete(OnFlipTweenComplete));
        ChargeUpBar(CHARGE_AMOUNT);
    }

    void OnFlipTweenComplete()
    {
        _isTweening = false;
    }

    private void ChargeUpBar(float ChargeAmount)
    {
        // Within one amount of full the bar snaps to full rather than adding, so it never passes 0;
        // e.g. -0.5 tweens to -0.3, and -0.15 tweens to 0.
        if (currentCharge < -ChargeAmount)
        {
            float newCharge = this.currentCharge + ChargeAmount;
            HOTween.To(this, 0.5f, "currentCharge", newCharge);
        }
        else
        {
            HOTween.To(this, 0.5f, "currentCharge", 0);
        }
    }

    private void OnBadAppleCollected()
    {
        // A bad apple drains the bar to -1, which is below the -0.8 threshold, so ChargeEnabled
        // turns false unless disco is active.
        HOTween.To(this, 0.3f, "currentCharge", -1);
        _instance.AppleAnimation.Play("AppleEmpty");
    }

    private void OnDiscoAppleCollected()
    {
        HOTween.To(this, 0.3f, "currentCharge", 0);
        _isDiscoActive = true;
    }

    private void OnDiscoAppleDeactivate()
    {
        _isDiscoActive = false;
    }

    public static void DoCharge()
    {
        // On ice a charge does nothing at all: it spends nothing and gives no failure feedback.
        if (PlayerPhysicsController.CurrentTerrain == TerrainType.Ice)
            return;

        if (ChargeEnabled)
        {
            ON_CHARGE.Dispatch();
            _instance.AppleAnimation.Play("AppleCharge");

            if (!_instance._isDiscoActive)
            {
                // The target is computed from the current value, even in the middle of a tween;
                // e.g. a press at -0.3 during a tween from -0.2 to -0.4 aims for -0.5.
                float newCharge = _instance.currentCharge - CHARGE_AMOUNT;
                HOTween.To(_instance, 0.5f, "currentCharge", newCharge);
            }
        }
        else
        {
            _instance.AppleAnimation.Play("AppleEmpty");
            // Restarts the flash at the full 0.8 s if the player fails again while it is still
            // running.
            _instance.StopAllCoroutines();
            _instance.StartCoroutine("Flashing");
            ON_CHARGE_FAILED.Dispatch();
            Sound.PlayFX(FX.Grunt_1, 1f);
        }
    }

    void FixedUpdate()
    {
        // Writing currentCharge into the clip rect's y on every step is what makes the fill follow
        // the tween.
        _clipRect.y = currentCharge;
        Fill.ClipRect = _clipRect;

        if (!_isDiscoActive)
        {
            // VISIBLE is a shared static that is changed here: its green channel halves while
            // charging is disabled, and Flashing restores this same tinted colour.
            VISIBLE.g = ChargeEnabled ? 1f : 0.5f;
            if (_isVisible)
                Fill.color = VISIBLE;
        }
        else
        {
            // The counter gates colour changes: it goes 0→1, 1→2, and at 2 the colour advances and
            // the counter resets to 0 and then increments to 1, so after the first change the
            // colour shifts every second step.
            if (_discoCounter > 1)
            {
                // Wraps before indexing, so index 4 on the four colours returns to 0.
                if (_discoIndex == DISCO_COLORS.Count)
                    _discoIndex = 0;

                Color newColor = DISCO_COLORS[_discoIndex];
                _discoIndex++;
                _discoCounter = 0;
                Fill.color = newColor;
            }
            _discoCounter++;
        }
    }

    System.Collections.IEnumerator Flashing()
    {
        float timer = FAILED_FLASH_TIME;
        // Counts down 0.8 s of frame time while yielding once per frame.
        while (timer >= 0)
        {
            if (_flashCounter > 0)
            {
                _isVisible = !_isVisible;
                _flashCounter = 0;
            }
            else
            {
                _flashCounter++;
            }

            if (_isVisible)
                Fill.color = VISIBLE;
            else
                Fill.color = INVISIBLE;

            yield return 0;
            timer -= Time.deltaTime;
        }
        // FixedUpdate paints the fill only while _isVisible is set, so resetting it here hands
        // painting back once the flash ends.
        Fill.color = VISIBLE;
        _isVisible = true;
    }

    public static bool ChargeEnabled
    {
        // During disco, charging is always allowed; otherwise the bar must be above -0.8, so -0.6
        // passes and -1 fails.
        get { return (_instance._isDiscoActive) ? true : _instance.currentCharge > -0.8f; }
    }
}

/*
 * Keeps a UILabel showing one resource from scr_ResourceManager and animates it toward the real
 * value. When the shown number differs and no change is running, Update either copies the value
 * (instantChange) or starts ChangeResourceAmountDynamically. That coroutine enlarges the font,
 * steps the number with one of two counters until it matches, then restores the font. With
 * delayedPlay set, changes wait until startPlay is true, and startPlay resets after each change.
 * Gains register a loot effect that stays on while registrations remain, and disabling snaps the
 * label back to the real value.
 */
using UnityEngine;
using System.Collections;

public class scr_PlayerResourceLabel : MonoBehaviour 
{
    public LoF.resourceType type;
    public Vector3          scaledLabelSize;
    public int              normalLabelFontSize;
    public int              scaledLabelFontSize;
    public int              bubbleEffectFontSize;
    public GameObject       lootFX;
    /// <summary>
    /// Pending gain registrations; RunFX keeps the effect on while this is above zero.
    /// UnregisterFXUsage and StopFX set it straight to 0 rather than decrementing it.
    /// </summary>
    private int             _ConcurrentFXActivation;

    private int             _CurrentShownResourceQuantity;
    private bool            _Blinking;

    public bool startPlay { get; set; } //Permet de delayer le début du jeux si asked
    public bool OnChange { get; private set; }

    public bool instantChange;
    public bool delayedPlay;
    public bool fixedDuration;
    public float duration;

    public float            changeAmountRate = 1.0f;
    public float            scaleSpeedRate = 1.0f;
    public float            bubbleSpeedRate = 1.0f;
    public float            bubbleEffectSize = 2.0f;
    public float            lootFlashTime = 0.5f;

    UILabel label;

    /// <summary>
    /// Lets OnDisable skip resetting the label during application shutdown.
    /// </summary>
    bool _Quitting = false;

    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    void Start()
    {
        _CurrentShownResourceQuantity = scr_ResourceManager.Instance.GetResource(type);
        label.text = _CurrentShownResourceQuantity.ToString();
    }
    
    void Update()
    {
        if(!OnChange && _CurrentShownResourceQuantity != scr_ResourceManager.Instance.GetResource(type)){ //La current ressource affichée est differente de la ressource totale
            if(!delayedPlay || startPlay){
                if(instantChange){ //On update direct
                    _CurrentShownResourceQuantity = scr_ResourceManager.Instance.GetResource(type);
                    label.text = _CurrentShownResourceQuantity.ToString();
                    return;
                } else {                
                    // Only increases start the loot effect; decreases just animate the number.
                    if(scr_ResourceManager.Instance.GetResource(type) > _CurrentShownResourceQuantity)
                        RegisterFXUsage();                
                    StartCoroutine(ChangeResourceAmountDynamically());
                }
            }
        }

        // _Blinking stops a second RunFX from starting while one is already running.
        if(!_Blinking && _ConcurrentFXActivation > 0){
            StartFX();
        } 
    }

    void OnApplicationQuit()
    {
        _Quitting = true;
    }

    void OnDisable()
    {
        if(_Quitting)
            return;

        ResetLabelScale();
        OnChange = false;
        startPlay = false;
    }

    IEnumerator ChangeResourceAmountDynamically()
    {
        OnChange = true;

        // Resyncs from the label text, so the label must hold a plain integer whenever a change
        // starts.
        _CurrentShownResourceQuantity = int.Parse(label.text);
        yield return StartCoroutine(ScaleResource(true));

        if(fixedDuration)
        {
            // Each pass reads the goal again, so the loop repeats if the resource moves during a
            // pass.
            while(_CurrentShownResourceQuantity != scr_ResourceManager.Instance.GetResource(type))//Tant que le compteur n'est pas arrivé
                yield return StartCoroutine(BubbleEffectAndFixedDurationChangeAmount());
        }
        else
        {
            while(_CurrentShownResourceQuantity != scr_ResourceManager.Instance.GetResource(type))//Tant que le compteur n'est pas arrivé
                yield return StartCoroutine(BubbleEffectAndChangeAmount());
        }
        
            
        // If the resource changed right after the last pass, the font stays enlarged and the
        // effect stays registered until the next change finishes.
        if(_CurrentShownResourceQuantity == scr_ResourceManager.Instance.GetResource(type))
        {
            yield return StartCoroutine(ScaleResource(false));
            UnregisterFXUsage();
        }

        startPlay = false;
        OnChange = false;
    }

    IEnumerator ScaleResource(bool scaleUp)
    {
        if(scaleUp){
            label.fontSize = scaledLabelFontSize;
        } else {
            label.fontSize = normalLabelFontSize;
        }
        // Yields one frame, so the caller's wait finishes on the next frame.
        yield return true;
    }

    IEnumerator BubbleEffectAndChangeAmount()
    {
        label.fontSize = bubbleEffectFontSize;
        int     i = 0;
        int     goal = scr_ResourceManager.Instance.GetResource(type);
        float   timer = 0f;

        while (_CurrentShownResourceQuantity != goal)//Tant que le compteur n'est pas arrivé
        {
            //await for the Changing rate
            if(timer >= 0f)
            {
                yield return null;
                timer -= Time.unscaledDeltaTime;
            }

            // Steps are changeAmountRate seconds apart in unscaled time; the leftover is carried
            // into the next wait.
            if(timer < 0f)
            {
                goal = scr_ResourceManager.Instance.GetResource(type);
                i += 1;
                // Step size grows with the step count. i from 1 to 7 adds 1, 8 to 15 adds 3, 16 to
                // 23 adds 5, 24 to 31 adds 7, and 32 adds 9 * 7 = 63.
                int added = (2 * (i / 8) + 1) * (6 * (i / 32) + 1);
                int curDisplayed = _CurrentShownResourceQuantity;
                // Clamped to the goal, so the count never overshoots in either direction.
                _CurrentShownResourceQuantity = curDisplayed < goal ? Mathf.Min(curDisplayed + added, goal) : Mathf.Max(curDisplayed - added, goal);
                label.text = _CurrentShownResourceQuantity.ToString();
                timer += changeAmountRate;
            }
        }
        label.fontSize = scaledLabelFontSize;
        yield return true;
    }

    IEnumerator BubbleEffectAndFixedDurationChangeAmount()
    {
        label.fontSize = bubbleEffectFontSize;
        
        int     goal = scr_ResourceManager.Instance.GetResource(type);
        float   timer = 0f;

        while (timer <= duration)//Tant que le compteur n'est pas arrivé
        {
            yield return null;
            int curDisplayed = _CurrentShownResourceQuantity;
            // Adds the remaining gap scaled by the elapsed fraction, recomputed each frame.
            // Example: shown 0, goal 100, timer 0.5 of duration 1 adds 50. On a decrease the gap
            // is negative, so added is negative too.
            int added = (int)((goal - curDisplayed) * (timer / duration));
            _CurrentShownResourceQuantity = curDisplayed < goal ? Mathf.Min(curDisplayed + added, goal) : Mathf.Max(curDisplayed + added, goal);
            label.text = _CurrentShownResourceQuantity.ToString();
            goal = scr_ResourceManager.Instance.GetResource(type);
            timer += Time.unscaledDeltaTime;
        }
        // Integer truncation can leave a small gap near the end, so the value snaps to the goal.
        _CurrentShownResourceQuantity = goal;
        label.text = _CurrentShownResourceQuantity.ToString();
        label.fontSize = scaledLabelFontSize;
        yield return true;
    }

    void ResetLabelScale()
    {
        // Stopping the coroutines mid-change leaves OnChange set, so OnDisable clears it
        // afterwards.
        StopAllCoroutines();
        if(label != null){
            label.fontSize = normalLabelFontSize;
            _CurrentShownResourceQuantity = scr_ResourceManager.Instance.GetResource(type);
            label.text = _CurrentShownResourceQuantity.ToString();
            StopFX();
        }
    }

    void RegisterFXUsage()
    {
        _ConcurrentFXActivation += 1;
    }

    void UnregisterFXUsage()
    {
        // Resets to zero, so one finished change also clears registrations left by other gains.
        if(_ConcurrentFXActivation > 0)
            _ConcurrentFXActivation = 0;
    }

    void StartFX()
    {
        if(lootFX != null)
        {
            if(!lootFX.activeInHierarchy)
                lootFX.SetActive(true);
            _Blinking = true;
            StartCoroutine(RunFX());
        }
    }

    IEnumerator RunFX()
    {
        while(_ConcurrentFXActivation > 0)
            yield return new WaitForSeconds(lootFlashTime);

        StopFX();
    }
    

    void StopFX()
    {
        if(lootFX != null)
        {
            if(lootFX.activeInHierarchy)
                lootFX.SetActive(false);
            _Blinking = false;
            _ConcurrentFXActivation = 0;
        }
    }
}

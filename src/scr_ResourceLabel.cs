/*
 * Shows a resource count and animates rises through a separate "+N" label. For non-Custom types,
 * Update reads the value from scr_ResourceManager every frame. For Custom, callers push values
 * through UpdateResource or ForceUpdateResource. Whenever the target and the shown count differ,
 * StartAddingResource counts the added label toward the gap and spawns a pooled effect. It then
 * slides the added label to the origin and only then applies the amount to the main count. With
 * timer set, values display as two-digit parts split at 100.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scr_ResourceLabel : MonoBehaviour
{
    public LoF.resourceType type = LoF.resourceType.Custom;
    public UILabel resourceLabel;

    public GameObject addedResource;
    public UILabel addedResourceLabel;
    Vector3 _AddedResourceOriginalPos;

    public GameObject addingFXPrefab;
    public Transform dummy_FX;

    public float delayBetweenUpdate = 0.16f;
    public float timeBeforeAdding = 0.833f;
    public float delayForReturn = 0.166f;

    /// <summary>
    /// Target value; _CurrentCount is what the main label shows, and the gap between the two is
    /// what the added label animates.
    /// </summary>
    int _RealResourceCount;
    int _CurrentCount;
    public bool timer;
    bool _OnChange;
    float _EnabledFrame;

    void Awake()
    {
        _AddedResourceOriginalPos = addedResource.transform.localPosition;
        addedResource.SetActive(false);
    }

    void Update ()
    {
        if(type != LoF.resourceType.Custom)
        {
            _RealResourceCount = scr_ResourceManager.Instance.GetResource(type);
            // For five frames after enabling, the label snaps to the real value without animating.
            if(Time.frameCount <= _EnabledFrame + 5) // Launch UI delay for few frame
            {
                _CurrentCount = _RealResourceCount;
                UpdateLabel();
                return;
            }
        }
        if(_OnChange)
            return;

        // Only one animation runs at a time; a gap that appears during one is handled after it
        // ends.
        if(_RealResourceCount != _CurrentCount)
            StartCoroutine(StartAddingResource());
    }

    void OnEnable()
    {
        _EnabledFrame = Time.frameCount;
        addedResource.SetActive(false);
        _OnChange = false;

        if(type != LoF.resourceType.Custom)
            _RealResourceCount = scr_ResourceManager.Instance.GetResource(type);

        _CurrentCount = _RealResourceCount;
        UpdateLabel();
    }

    public void UpdateResource(int quantity)
    {
        int diff = quantity - _RealResourceCount;

        _RealResourceCount = quantity;

        // Only drops reach the shown count at once. Example: real 50, shown 50, UpdateResource(30)
        // gives diff -20 and shows 30. UpdateResource(80) leaves 50 shown and Update animates +30.
        if(diff < 0) //Lost Money
        {
            _CurrentCount += diff;
            UpdateLabel();
        }
    }

    //Used after return to title menu
    public void ForceUpdateResource(int quantity)
    {
        _RealResourceCount = quantity;
        _CurrentCount = quantity;
        UpdateLabel();
    }

    void UpdateLabel()
    {
        if(timer)
        {
            int value = _CurrentCount;
            if(value < 0)
                value = 0;
                
            // Splits at 100, not 60: a value of 345 shows "03:45", and negative values show as
            // "00:00".
            int minutes = Mathf.FloorToInt(value / 100f);
            int seconds = value-minutes*100;
            
            resourceLabel.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
        else
        {
            resourceLabel.text = _CurrentCount.ToString();
        }
    }

    //Mise a jour du label resource ajoutée
    void UpdateAddedLabel(int input)
    {
        if(timer)
        {
            int minutes = Mathf.Abs(input) / 100;
            int seconds = Mathf.Abs(input)-minutes*100;
            
            // Minutes use one digit here: 125 shows "+1:25" and -125 "-1:25".
            addedResourceLabel.text = (input > 0 ? "+" : input < 0 ? "-" : string.Empty) + string.Format("{0:0}:{1:00}", minutes, seconds);
        }
        else
        {
            addedResourceLabel.text = (input > 0 ? "+" : string.Empty) + input;
        }
    }

    int AddedGoal()
    {
        // Recomputed on every call, so a target that moves mid-count moves the goal too.
        return _RealResourceCount - _CurrentCount;
    }

    IEnumerator StartAddingResource()
    {
        _OnChange = true;

        addedResource.transform.localPosition = _AddedResourceOriginalPos;
        addedResource.SetActive(true);

        float   elapsed = 0f;
        int     currentCounter = 0;
        int     i = 0;
        while(elapsed < timeBeforeAdding)
        {
            yield return null;
            elapsed += Time.unscaledDeltaTime;
            // Counts with the same growing step as scr_PlayerResourceLabel, clamped to the goal,
            // one step per frame. With timer set, i grows by 6 per step, so the first steps add 1
            // and then 3.
            while(currentCounter != AddedGoal()) //Tant que le compteur n'est pas arrivé
            {
                if(timer)
                    i += 5;
                
                i += 1;
                int added = (2 * (i / 8) + 1) * (6 * (i / 32) + 1);
                currentCounter = currentCounter < AddedGoal() ? Mathf.Min(currentCounter + added, AddedGoal()) : Mathf.Max(currentCounter - added, AddedGoal());
                UpdateAddedLabel(currentCounter);
                yield return null;
                elapsed = Time.unscaledDeltaTime;
            }
        }
        
        float   endingTimer = 0f;

        // The effect is parented to dummy_FX when it is assigned, otherwise to this object.
        if(addingFXPrefab != null)
            scr_Pooler.instance.InstantiateFXFromPool(addingFXPrefab, dummy_FX ? dummy_FX.position : transform.position, Quaternion.identity, dummy_FX ? dummy_FX : transform, 0.5f);

        while(endingTimer < delayForReturn)
        {
            yield return null;
            endingTimer += Time.unscaledDeltaTime;

            float t = endingTimer / delayForReturn;

            // Slides the added label from its stored position to the local origin over
            // delayForReturn seconds.
            addedResource.transform.localPosition = Vector3.Lerp(_AddedResourceOriginalPos, Vector3.zero, t);
        }

        // The main label takes the amount only after the slide, using the gap that counting ended
        // on.
        _CurrentCount += currentCounter;
        UpdateLabel();
        addedResource.SetActive(false);

        _OnChange = false;
    }

}

/*
 * Fades the glyph-key counter in and out through a TweenAlpha. Each frame it polls the current
 * avatar's glyphKey count. A change rewrites the "x" label and arms both toToggle and toPlayFX.
 * The key shows only while the count is above zero and the Tower table's extra card deck is
 * visible. The fade replays when that result changes or a toggle is pending. A fade-in with
 * toPlayFX armed also makes the current level's extra deck show itself and draw interest.
 */
using UnityEngine;


/// <summary>
/// Module et script qui gèrent l'affichage de la clé pour les glyphes en haut à droite. 
/// </summary>
public class scr_GlyphKey : MonoBehaviour {
    public UILabel countLabel;
    public TweenAlpha alpha;

    public bool toToggle;

    public bool toPlayFX;

    public bool haveKey;
    public int keyCount;
    private bool _lastShouldAppear;

    private void Awake()
    {
        SetAlpha(false);
        toToggle = true;
        // keyCount is still 0 here, so the first Update that sees a positive count treats it as a
        // change and writes the label.
        haveKey = scr_GOList.Instance.GetCurrentAvatarScript().glyphKey > 0;
    }

    void OnEnable()
    {
        if(haveKey)
            toToggle = true;        
    }
    private void Update()
    {
        if(scr_GOList.Instance.GetCurrentAvatarScript().glyphKey != keyCount)
        {
            toToggle = true;
            toPlayFX = true;

            keyCount = scr_GOList.Instance.GetCurrentAvatarScript().glyphKey;
            haveKey = keyCount > 0;
            countLabel.text = "x"+keyCount;
        }

        //Pour cacher la clé quand on entre dans le spawnTable
        bool shouldAppear = haveKey && scr_PanelManager.Instance.Get3DKit("Tower").GetComponent<scr_CardTable>().extraCardDeck.IsVisible();
        
        if(toToggle || shouldAppear != _lastShouldAppear)
        {
            SetAlpha(shouldAppear);
            _lastShouldAppear = shouldAppear;
        }

        // Cleared every frame, so one toggle causes at most one SetAlpha call.
        toToggle = false;
    }

    void SetAlpha(bool isVisible)
    {
        alpha.Play(isVisible);

        if(isVisible && toPlayFX)
        {
            if(scr_ResourceManager.Instance.currentLevel != null && scr_ResourceManager.Instance.currentLevel.cardTable && scr_ResourceManager.Instance.currentLevel.cardTable.extraCardDeck)
            {
                scr_ResourceManager.Instance.currentLevel.cardTable.extraCardDeck.DeckShowChanged(true);
                scr_ResourceManager.Instance.currentLevel.cardTable.extraCardDeck.DeckShowInterest();
            }
        }

        // Also cleared on a fade-out, so a key change that happens while the key is hidden plays
        // no deck effect later.
        toPlayFX = false;
    }

    public void SetVisibility(bool visibilityStatus = false)
    {
        // Always fades the key out.
        SetAlpha(false);
    }
}

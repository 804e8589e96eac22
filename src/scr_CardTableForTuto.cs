/*
 * Sets up the tutorial's card table: it builds every card from the current level's room configs
 * face down and does not throw them. The power manager then spreads powers over them, and the
 * tutorial manager overwrites them. After that, DistributeCardsCo deals any index range on demand.
 * Only the first deal waits delayShuffle for the shuffle animation. Each deal follows a remapped
 * order that swaps indices 3, 5 and 6, then marks the table built and ends table entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//Script de card table utilisé spécifiquement pour le tutoriel
public class scr_CardTableForTuto : scr_CardTable
{
    /// <summary>
    /// Set by the first DistributeCardsCo call, so only that deal waits for the shuffle.
    /// </summary>
    bool _CardShuffled = false;

    public override void Init(int rowNb)
    {
        //Cache le shuffle si on est en dev et qu'on skip le tuto
        if (scr_DevManager.Instance.Skip)
        {
            shuffler.SetActive(false);
        }
        else
        {
            shuffler.BroadcastMessage("StartShuffle");
        }

        // Must run before the two manager calls below, because they work on the cards list this
        // fills.
        CreateCardsArrayButDontDistribute(rowNb); //Comme scr_CardTable mais ne distribue pas les cartes

        scr_CardPowerManager.instance.ConfigureForNewLevel(this); //Répartit les talents sur les cartes

        scr_TutorialManager.Instance.AssignDataForCardTableTutorial(this); //Override les cartes configurées avec les cartes prédéfinies du tutorial        
    }

    //Crée un tableau de carte visuellement compatible avec une distribution mais ne distribue pas toute les cartes comme scr_CardTable
    void CreateCardsArrayButDontDistribute(int rowNb)
    {
        SetCardScale(rowNb);

        cards = new List<scr_Card>();
        cardsToUnlock = new List<scr_Card>();
        _CardAnimTimer = Mathf.Infinity;

        // Registered as the level's table, as scr_CardTable.Init does.
        scr_ResourceManager.Instance.currentLevel.cardTable = this;
        List<scr_RoomConfig> roomConfigList = scr_ResourceManager.Instance.currentLevel.roomConfigList;
        for (int i = 0; i < roomConfigList.Count; i++)
        {
            GameObject go = Instantiate(emptyCard, cardList.transform.position, Quaternion.identity) as GameObject;
            scr_Card card = go.GetComponent<scr_Card>();
            card.tr.parent = cardList.transform;
            // Every card starts hidden; DistributeCardsCo reveals only the cards in the range it
            // deals.
            roomConfigList[i].hidden = true;
            card.Init(roomConfigList[i]);
            cards.Add(card);
        }
    }

    public IEnumerator DistributeCardsCo(int fromIndex, int toIndex)
    {        
        if (!_CardShuffled) //Pour la première distribution on attends le shuffle
        {
            _CardShuffled = true;
            yield return new WaitForSeconds(delayShuffle);
        }

        // toIndex is exclusive. Example: DistributeCardsCo(3, 7) maps 3, 4, 5, 6 to 6, 4, 3, 5 and
        // deals the cards in that order.
        for (int i = fromIndex; i < toIndex; i++)
        {
            int OrderedIndex = GetOrderedCardIndex(i);
            cards[OrderedIndex].config.hidden = false;
            cards[OrderedIndex].ProcessHidden();
            StartCoroutine(cards[OrderedIndex].ThrowCard(throwingCardStartPos.transform.position, cardThrownSpeed));
            // Card 0 is thrown without the usual pause after it.
            if (OrderedIndex != 0)
            {
                yield return new WaitForSeconds(delayBetweenCardThrow);
            }
        }
        scr_PanelManager.Instance.onEnteringTable = false;
        arrayBuilt = true;
        DelayStuff = false;
    }

    //Les deux cartes à écouter pour la première entrée sont 0 puis 5 (3)  => on renvoie un ordre customisé a des fin d'animation 
    int GetOrderedCardIndex(int InIndex)
    {
        // Maps 3 to 6, 5 to 3 and 6 to 5, and leaves every other index alone. A range that covers
        // only part of 3 to 6 skips a card: (0, 4) deals 0, 1, 2, 6 and leaves card 3 hidden.
        if (InIndex == 3) return 6;
        if (InIndex == 5) return 3;
        if (InIndex == 6) return 5;
        return InIndex;
    }
}

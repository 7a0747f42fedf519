/*
 * Controls one strip of street slots, each paired with a red and a green semaphore renderer.
 * Started numbers the slots by their list position, gives each its number sprite and marks one
 * random slot valid; the other methods switch semaphore materials, number visibility and colour
 * according to each slot's IsValid. Materials, colours and sprites are read from the
 * Minigame2Manager instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace MiniGames._2
{
  public class StreetCrossController : MonoBehaviour
  {
     public List<StreetsAndSemaphores> streets = new List<StreetsAndSemaphores>();
     /// <summary>
     /// Compared with the manager's PlayerStripIndex to decide whether a click on this strip is
     /// accepted.
     /// </summary>
     public int strip;

     public void Started()
     {
        InitializeStreet();
        GenerateRandomStreet();
     }

     public void ResetStrip()
     {
        foreach (StreetsAndSemaphores VARIABLE in streets)
        {
           VARIABLE.street.HighLightNumber(true);
           VARIABLE.street.SetColorWhite();
           VARIABLE.street.SetVisible(false);
           VARIABLE.street.canSetTransparency = false;
           HighLightSemaphore(VARIABLE.street,true);
        }
     }

     public void GenerateRandomStreet()
     {
        int random = UnityEngine.Random.Range(0, streets.Count);
        // Only one slot is marked valid; the others keep IsValid false.
        streets[random].street.IsValid = true;
     }

     void InitializeStreet()
     {
        for (int i = 0; i < streets.Count; i++)
        {
           streets[i].street.StreetIndex = i;
           // Requires at least as many entries in numbersSprites as slots in this strip, and at
           // least two renderers in each slot's allNumbers.
           streets[i].street.allNumbers[1].sprite = ((Minigame2Manager)Minigame2Manager.Instance).numbersSprites[i];
        }

        
     }

     public void HighLightSemaphore(StreetCrossSlot index, bool red)
     {
        // First throws when the slot is not part of this strip. red true gives a bright red with a
        // dim green; false gives the reverse.
        StreetsAndSemaphores slot = streets.First(c => c.street == index);
        if (red)
        {
           slot.red.material = ((Minigame2Manager)Minigame2Manager.Instance).redHigh;
           slot.green.material = ((Minigame2Manager)Minigame2Manager.Instance).greenLow;
           return;
        }
        slot.red.material = ((Minigame2Manager)Minigame2Manager.Instance).redLow;
        slot.green.material = ((Minigame2Manager)Minigame2Manager.Instance).greenHigh;
    }

     public void StreetVisible(bool visible)
     {
        Debug.Log("StreetVisible");
        // Only valid slots are changed, so the wrong slots keep their current look.
        foreach (StreetsAndSemaphores slot in streets.Where(t=> t.street.IsValid))
        {
           slot.street.SetVisible(visible);
           if (visible)
           {
              slot.street.SetColorGreen();
              HighLightSemaphore(slot.street, false);
           }
           else
           {
              HighLightSemaphore(slot.street, true);
              slot.street.SetColorWhite();
           }
        }
     }

     public void HightLightRightNumber()
     {
        foreach (StreetsAndSemaphores slot in streets)
        {
           // All numbers are hidden before the valid ones are shown again, so after both loops
           // only the correct number remains visible.
           slot.street.HighLightNumber(false);
        }
        foreach (StreetsAndSemaphores slot in streets.Where(x=> x.street.IsValid))
        {
           slot.street.HighLightNumber(true);
        }
        
     }

     public StreetCrossSlot FindRight()
     {
        return streets.Find(x => x.street.IsValid).street;
     }
     
     public void SetTransparency()
     {
        foreach (StreetsAndSemaphores VARIABLE in streets.Where(x=> x.street.IsValid))
        {
           // The fade itself runs frame by frame in each slot's Update.
           VARIABLE.street.canSetTransparency = true;
        }
     }
  }
}

using System;
using System.Collections.Generic;

namespace LanlaNex
{
  public class PPLElementCollection
  {
    public IEnumerator<PPLElement> GetEnumerator()
    {
      foreach (var element in cElements)
      {
        yield return element.Value;
      }
    }

    public void Clear()
    {
      this.cElements.Clear();
    }

    public void Add(PPLElement pElement)
    {
      // A duplicate Guid is reported, then replaced with a fresh one until unique, so the stored
      // element may carry a different Guid than before the call.
      while (cElements.ContainsKey(pElement.Guid))
      {
        PPLMain.DebugFail("Duplicate GUID", "Add", 2484);
        pElement.Guid = Guid.NewGuid();
      }
      cElements.Add(pElement.Guid, pElement);
    }

    public void Remove(PPLElement pElement)
    {
      PPLMain.DebugAssert(this.cElements.ContainsKey(pElement.Guid), "Assert Fails", "Remove", 2491);
      // Dictionary.Remove returns false for a missing key, so an absent element leaves the
      // collection unchanged.
      this.cElements.Remove(pElement.Guid);
    }

    public void AddRange(PPLElementCollection pElements)
    {
      foreach (PPLElement element in pElements)
      {
        this.Add(element);
      }
    }

    public int Count
    {
      get { return this.cElements.Count; }
    }

    public bool Contains(PPLElement pElement)
    {
      return this.cElements.ContainsKey(pElement.Guid);
    }

    public PPLElement GetElementByGuid(Guid pGuid)
    {
      PPLElement loElement = null;
      // On a miss TryGetValue sets loElement to null, so unknown Guids return null.
      this.cElements.TryGetValue(pGuid, out loElement);
      return loElement;
    }

    public PPLElement GetAtIndex(int pIndex)
    {
      PPLElement rsElement = null;
      // Counts down through the dictionary's enumeration order: zero or negative returns the first
      // element, index 2 of three returns the third, and Count or more returns null.
      foreach (var keyVal in this.cElements)
      {
        if (pIndex <= 0)
        {
          return keyVal.Value;
        }
        pIndex -= 1;
      }
      return rsElement;
    }

    /// <summary>
    /// Elements keyed by their own Guid.
    /// </summary>
    private Dictionary<Guid, PPLElement> cElements = new Dictionary<Guid, PPLElement>();
  }
}

/*
 * Returns a uniformly random element; on an empty list Range(0, 0) gives 0 and indexing throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenbedor
{
    public static class ListExtensionMethods
    {
        public static T GetRandom<T>(this List<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}

/*
 * Adds in-place list helpers: Shuffle swaps each index i with a random index from i to the end
 * (Next's max is exclusive), a Fisher–Yates pass; Swap exchanges two slots.
 */
using System;
using System.Collections.Generic;

public static class ListExtensions
{
    /// <summary>
    /// Shuffles the element order of the specified list.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        System.Random rng = new System.Random();
        for (int i = 0; i < list.Count; i++)
        {
            list.Swap(i, rng.Next(i, list.Count));
        }
    }

    public static void Swap<T>(this IList<T> list, int i, int j)
    {
        T temp = list[i];
        list[i] = list[j];
        list[j] = temp;
    }
}

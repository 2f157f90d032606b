/*
 * Builds the recipe list in two steps. InitializeRecipe runs on load and creates one instance of
 * the base Recipe plus every concrete Recipe subclass in Recipe's assembly. InitializeRecipes
 * later copies that buffer into recipeData once and empties the buffer.
 */
using BlitzBit;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Torlelix.Data.Blocks;

public static class RecipeIndex
{
    public static Recipe[] recipeDataBuffer;

    [RuntimeInitializeOnLoadMethod]
    public static void InitializeRecipe()
    {
        List<Recipe> recipes = new List<Recipe>();
        // The base Recipe sits at index 0.
        recipes.Add(new Recipe());

        Assembly assembly = Assembly.GetAssembly(typeof(Recipe));
        foreach (System.Type type in assembly.GetTypes())
        {
            if (type.IsClass == true && type.IsAbstract == false && type.IsSubclassOf(typeof(Recipe)) == true)
            {
                recipes.Add((Recipe)System.Activator.CreateInstance(type));
            }
        }
        recipeDataBuffer = recipes.ToArray();
        Debug.Log("Total Recipes Loaded: " + recipes.Count.ToString());
    }

    public static Recipe Get(int index)
    {
        if (index >= recipeData.Count)
        {
            // Indexes past the end get a fresh base Recipe instead of throwing.
            return new Recipe();
        }
        return recipeData[index];
    }

    public static List<Recipe> recipeData = new List<Recipe>();

    public static void InitializeRecipes()
    {
        // Already filled, so repeat calls add no duplicates.
        if (recipeData.Count != 0)
        {
            return;
        }
        for (int i = 0; i < recipeDataBuffer.Length; i++)
        {
            recipeData.Add(recipeDataBuffer[i]);
        }
        recipeDataBuffer = new Recipe[0];
    }
}

/*
 * Fills RecipeIndex.recipeData when this component starts; repeat calls do nothing.
 */
using UnityEngine;

public class RecipeLoader : MonoBehaviour
{
    void Start()
    {
        RecipeIndex.InitializeRecipes();
    }
}

/*
 * Holds one character's indexed tables of stats and defeat coin rewards, plus its head and body
 * sprites. Each getter reads one array at the given index, so the index must lie within that
 * array's length.
 */
using UnityEngine;

public class Character : MonoBehaviour {

    public string Name;

    public float[] Strength;
    public float[] Endurence;
    public float[] Technique;
    public float[] StrengthValue;

    public int[] DefeatCoinsOutfit;
    public int[] DefeatCoinsTraining;

    public Sprite Head;
    public Sprite Body;

    public float GetStrength(int index)
    {
        return this.Strength[index];
    }
    public float GetEndurence(int index)
    {
        return this.Endurence[index];
    }
    public float GetTechnique(int index)
    {
        return this.Technique[index];
    }

    public int GetDefeatCoinsOutfit(int index)
    {
        return this.DefeatCoinsOutfit[index];
    }
    public int GetDefeatCoinsTraining(int index)
    {
        return this.DefeatCoinsTraining[index];
    }
}

/*
 * Static extension helpers: sprite lookup across linked tk2d collections, a coroutine that types
 * text into a tk2d text mesh, weighted and uniform random picks from lists and arrays, placeholder
 * and color-token replacement in strings, merging of data lists by ID, and resetting a dungeon
 * Block. The methods do not depend on each other. Where they share state, they read
 * GlobalController's collection links, its color dictionaries and its _r generator. Several
 * helpers change their argument: the Push and GetRandomFromList variants remove the element they
 * pick, and the merge helpers overwrite or update entries in place and return the same list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
public static class ExtensionMethods
{

    //--------- RENDER
    public static bool SetSprite(this tk2dBaseSprite spr, string id, COLLECTIONLINKS collectionID)
    {
        // The COLLECTIONLINKS key selects an ordered list of collections, and the first collection
        // that holds a sprite with this name wins. If no collection has it, the sprite is left
        // unchanged and false is returned.
        List<tk2dSpriteCollectionData> list_col = AdvanceSingleton<GlobalController>.Instance.spriteCollectionLinks[collectionID];
        for (int k = 0; k < list_col.Count; k++)
        {
            tk2dSpriteCollectionData col = list_col[k];
            // The second argument is the value returned when the name is not found, which is what
            // the -1 test below relies on.
            int spriteId = col.GetSpriteIdByName(id, -1);
            if (spriteId != -1)
            {
                spr.SetSprite(col, spriteId);
                return true;
            }
        }


        return false;
    }

    public static void RenderTextByLetter(this tk2dTextMesh tmesh, string text, float time)
    {
    }

    // заставляет выводить текст по буквам
    public static IEnumerator CoRenderTextByLetter(this tk2dTextMesh tmesh, string text, float time, Action act = null)
    {
        char[] letters = text.ToCharArray();
        // The mesh is cleared and maxChars is raised to the full length so that the text can grow
        // one letter at a time without being cut.
        tmesh.text = string.Empty;
        tmesh.maxChars = text.Length;

        int lettersVal = text.Length;

        // The delay is spread evenly over the full length, including spaces and '^' runs that
        // never wait, so the real total time can be shorter than time. For empty text the loop
        // never runs, and act is still called after one yield.
        float timeByLetter = time / text.Length;
        // Running tweens on this mesh are paused before the reveal starts.
        Go.tweensWithTarget(tmesh, false).ForEach(tw => tw.pause());

        int index = 0;
        while (lettersVal > 0)
        {
            // A '^' starts a nine-character run that is appended at once, with no per-letter
            // delay.
            if (letters[index] == '^')
            {
                for (int ii = 0; ii < 9; ii++)
                {
                    tmesh.text += letters[index];

                    index++;
                    lettersVal--;
                }
            }
            else if (letters[index] == ' ')
            {
                tmesh.text += letters[index];
                index++;
                lettersVal--;
            }
            else
            {
                tmesh.text += letters[index];

                index++;
                lettersVal--;
                // Only ordinary letters wait the per-letter delay, plus a small constant.
                yield return new WaitForSeconds(timeByLetter + 0.0001f);
            }

            if (lettersVal == 0)
            {
                break;

            }
            yield return null;
        }
        yield return 0;
        if (act != null)
            act();
    }

    public static Vector3 GetCentroid(this Transform t)
    {
        // GetComponentsInChildren includes t itself, so the parent's own position is part of the
        // average. With a parent at (0,0,0) and one child at (2,0,0), the result is (1,0,0).
        Transform[] transforms = t.gameObject.GetComponentsInChildren<Transform>();
        Vector3 position = new Vector3(0f, 0f, 0f);
        for (int i = 0; i < transforms.Length; i++)
            position += transforms[i].transform.position;

        position /= transforms.Length;
        return position;
    }

    /// <summary>
    /// Picks a uniform random element, removes it from the list and returns it. A null or empty
    /// list gives default(T). Remove deletes the first equal element, which may be an earlier
    /// duplicate.
    /// </summary>
    public static T GetRandomFromList<T>(this List<T> list)
    {
        if (list != null && list.Count != 0)
        {
            // The integer overload of Random.Range excludes the upper bound, so the index stays
            // within 0..Count-1.
            T t = list[UnityEngine.Random.Range(0, list.Count)];
            list.Remove(t);
            return t;
        }
        return default(T);
    }

    /// <summary>
    /// Unlike GetRandomFromList, this leaves the list unchanged and needs a non-empty list.
    /// </summary>
    public static T GetRandomFromList2<T>(this List<T> list)
    {
        var t = list[UnityEngine.Random.Range(0, list.Count)];
        return t;
    }



    /// <summary>
    /// Weighted pick: returns index i with probability probs[i]/total. Example: for probs {1,3},
    /// total is 4; a draw of 2.5 is not below 1, becomes 1.5, and is below 3, so index 1 is
    /// returned. If the draw is never below a remaining weight, as when every weight is zero, the
    /// last index is returned.
    /// </summary>
    public static int ReturnRandom(this List<float> probs)
    {
        float total = 0;

        for (int i = 0; i < probs.Count; i++)
        {
            total += probs[i];
        }

        float randomPoint = (float)GlobalController._r.NextDouble() * total;

        for (int i = 0; i < probs.Count; i++)
        {
            if (randomPoint < probs[i])
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i];
            }
        }
        return probs.Count - 1;
    }




    /// <summary>
    /// Draws distinct values by retrying until amount are found. When amount is more than the
    /// number of distinct values, all distinct values are returned; zero or less returns an empty list.
    /// </summary>
    public static List<T> GetRandomList<T>(this List<T> list, int amount)
    {
        List<T> listRand = new List<T>();
        // Distinct and the Contains check below both use default equality, so capping amount at
        // the distinct count means the retry loop can always collect that many. Example: for
        // {a,a,b} and amount 5, amount becomes 2 and both a and b come back in random order.
        int distinct = list.Distinct().Count();
        if (amount > distinct)
            amount = distinct;
        if (amount <= 0)
            return listRand;
        do
        {
            var t = list[UnityEngine.Random.Range(0, list.Count)];

            if (!listRand.Contains(t))
            {
                listRand.Add(t);
                amount--;
            }


        }

        while (amount != 0); ;
        return listRand;
    }

    public static T PushRandomFromListGeneric<T>(this List<T> list, List<float> chances)
    {
        // The index is drawn from the weights, so chances must be at least as long as list and
        // aligned with it by position.
        int index = ReturnRandom(chances);

        T t = list[index];
        list.Remove(t);
        // The chosen weight is removed at the same index, so a later call on the two lists draws
        // from the remaining items.
        chances.RemoveAt(index);
        return t;
    }
    /// <summary>
    /// Same as GetRandomFromList for DungelotListFormat types, but with no null or empty check.
    /// </summary>
    public static T PushRandomFromList<T>(this List<T> list) where T : DungelotListFormat
    {
        T t = list[UnityEngine.Random.Range(0, list.Count)];
        list.Remove(t);
        return t;
    }




    public static string ReturnStringColored(this string text, HEXCOLORBASE hexColor)
    {
        // If hexColor matches no branch, colors stays empty and the text is returned unchanged.
        // Only the dark/light pair is an if/else chain, and each later if is checked on its own.
        Dictionary<string, string> colors = new Dictionary<string, string>();

        if (hexColor == HEXCOLORBASE.dark)
        {
            colors = GlobalController.HexColorsDark;
        }
        else if (hexColor == HEXCOLORBASE.light)
        {
            colors = GlobalController.HexColorsLight;
        }
        if (hexColor == HEXCOLORBASE.lightMed)
        {
            colors = GlobalController.HexColorsLightDark;
        }
        if (hexColor == HEXCOLORBASE.lightMonochrome)
        {
            colors = GlobalController.HexColorsLightMomochrome;
        }

        if (hexColor == HEXCOLORBASE.grey)
        {
            colors = GlobalController.HexColorGrey;
        }


        string outText = text;
        // Each key found in the text is replaced by its mapped value, in the dictionary's
        // enumeration order.
        foreach (var color in colors.Keys)
        {
            outText = outText.Replace(color, colors[color]);
        }


        return outText;
    }

    /// <summary>
    /// Selects the Pro color tables for dark and light, and shares the lightMed and lightMonochrome
    /// tables with ReturnStringColored. It has no grey case, so grey returns the text unchanged.
    /// </summary>
    public static string ReturnStringColoredPro(this string text, HEXCOLORBASE hexColor)
    {
        Dictionary<string, string> colors = new Dictionary<string, string>();

        if (hexColor == HEXCOLORBASE.dark)
        {
            colors = GlobalController.HexColorsDarkPro;
        }
        else if (hexColor == HEXCOLORBASE.light)
        {
            colors = GlobalController.HexColorsLightPro;
        }
        if (hexColor == HEXCOLORBASE.lightMed)
        {
            colors = GlobalController.HexColorsLightDark;
        }
        if (hexColor == HEXCOLORBASE.lightMonochrome)
        {
            colors = GlobalController.HexColorsLightMomochrome;
        }



        string outText = text;
        foreach (var color in colors.Keys)
        {
            outText = outText.Replace(color, colors[color]);
        }


        return outText;
    }

    public static string ReturnExtraStringValues(this string text, HEXCOLORBASE color)
    {
        string outText = text;

        // The literal token is replaced with its localized text from the I2 Localization table
        // before the colors are applied.
        outText = outText.Replace("[twohanded]", I2.Loc.ScriptLocalization.Get("items/[twohanded]"));



        string outTextColor = outText.ReturnStringColored(color);
        return outTextColor;
    }

    public static string ReturnStringValues(this string text, Dictionary<string,float> vals, bool isPro = false)
    {
        string tempText = text;

        if (vals == null)
            return tempText;

        // Keys and Values enumerate a Dictionary in the same order, so keys[i] and values[i] form
        // a pair.
        List<string> keys = vals.Keys.ToList();
        List<float> values = vals.Values.ToList();
        string outText = string.Empty;
        for (int i = 0; i < keys.Count; i++)
        {
            tempText = tempText.Replace(keys[i], values[i] + "");
        }
        if(!isPro)
        {
            tempText = tempText.Replace("<b>", string.Empty);
            tempText = tempText.Replace("</b>", string.Empty);
            tempText = tempText.Replace("<i>", string.Empty);
            tempText = tempText.Replace("</i>", string.Empty);

        }
        outText = tempText.Replace("@n", "\n");
        return outText;
    }
    public static string ReturnStringIds(this string text, Dictionary<string, string> vals)
    {
        string tempText = text;

        if (vals == null)
        {
            tempText = tempText.Replace("@n", "\n");

            return tempText;
        }

        List<string> keys = vals.Keys.ToList();
        List<string> values = vals.Values.ToList();
        for (int i = 0; i < keys.Count; i++)
        {
            tempText = tempText.Replace(keys[i], values[i]);
        }

        tempText = tempText.Replace("@n", "\n");
        return tempText;
    }

    //??------ DATA
    public static List<SkillData> ReturnMergedSkillData(this List<SkillData> arr, List<SkillData> toMerge)
    {
        for (int i = 0; i < arr.Count; i++)
        {
            // Find returns the first SkillData in toMerge with the same skillID. That entry
            // replaces the slot in arr, so arr is mutated and returned as the same instance.
            SkillData another = toMerge.Find(_sk => _sk.skillID == arr[i].skillID);
            if (another != null)
            {
                arr[i] = another;
            }
        }
        return arr;
    }

    /// <summary>
    /// The loop runs while i &lt; amount, so a fractional amount rounds up. For example, 2.5 adds
    /// value three times, and zero or a negative amount adds nothing.
    /// </summary>
    public static void Populate<T>(this List<T> arr, T value, float amount)
    {
        for (int i = 0; i < amount; i ++)
        {
            arr.Add(value);
        }
    }

    //???merging
    public static List<T> ReturnMergedListData<T>(this List<T> source, List<T> from) where T : Imergebale
    {
        for (int i = 0; i < source.Count; i++)
        {
            // Matching is done by the candidate's CheckID against the source entry's ImergableID,
            // and the first match replaces the whole source entry.
            var iMerge = from.Find(item => item.CheckID(source[i].ImergableID) == true);
            if (iMerge != null)
            {
                source[i] = iMerge; //обновляем каждый параметр
            }
        }
        return source;
    }

    /// <summary>
    /// Same matching as ReturnMergedListData, but the existing source entry is kept and updated
    /// through MergeManual, not replaced.
    /// </summary>
    public static List<T> ReturnMergedListDataManual<T>(this List<T> source, List<T> from) where T : Imergebale
    {
        for (int i = 0; i < source.Count; i++)
        {
            var iMerge = from.Find(item => item.CheckID(source[i].ImergableID) == true);

            if (iMerge != null)
            {
                source[i].MergeManual(iMerge);
            }
        }
        return source;
    }



    /// <summary>
    /// Uses the same weighted draw as ReturnRandom, with each item's item_chance as its weight. The
    /// index starts at the last item, so it is the result if no earlier weight takes the draw.
    /// </summary>
    public static T ReturnRandomGeneric<T>(this List<T> items) where T:Icountable
    {
        List<float> chances = new List<float>();
        for (int i = 0; i < items.Count; i++)
        {
            chances.Add(items[i].item_chance);
        }


        float total = 0;

        for (int i = 0; i < chances.Count; i++)
        {
            total += chances[i];
        }

        int index = 0;
        float randomPoint = (float)GlobalController._r.NextDouble() * total;
        index = chances.Count - 1;
        for (int i = 0; i < chances.Count; i++)
        {
            if (randomPoint < chances[i])
            {
                index = i;
                break;
            }
            else
            {
                randomPoint -= chances[i];
            }
        }

        return items[index];

    }

    /// <summary>
    /// Array form of the List&lt;float&gt; ReturnRandom, with the same draw and the same last-index
    /// fallback.
    /// </summary>
    public static int ReturnRandom(this float[] probs)
    {
        float total = 0;

        for (int i = 0; i < probs.Length; i++)
        {
            total += probs[i];
        }

        float randomPoint = (float)GlobalController._r.NextDouble() * total;

        for (int i = 0; i < probs.Length; i++)
        {
            if (randomPoint < probs[i])
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i];
            }
        }
        return probs.Length - 1;
    }

    /// <summary>
    /// Puts a Block back in its undiscovered, empty state at (0,0) with no id or object type, so it
    /// can be reused.
    /// </summary>
    public static void ReturnStartValues(this Block b)
    {
        b.PREV_BLOCKSTATE = DUNGEONBLOCKSTATE.undiscovered;
        b.BLOCKSTATE = DUNGEONBLOCKSTATE.undiscovered;
        b.BLOCKTYPE = DUNGEONBLOCKTYPE.empty;

        b.x = 0;
        b.y = 0;
        if (b.childObject != null)
            GameObject.Destroy(b.childObject.gameObject);
        b.childObject = null;

        b.isDiscoverable = true;
        b.isHidden = false;

        b.id = 0;
        b.id_objectType = string.Empty;
    }



    public class UtilsExtra
    {
        public int val { get; set; }
    }
}

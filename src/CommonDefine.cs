/*
 * Shared static helpers: switches read by GameManager, one System.Random behind every draw, enum
 * descriptions, grouped number text, delimited tables loaded from Resources, MD5 hex digests and a
 * line count for a UI Text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class CommonDefine
{
    /// <summary>
    /// 官方交流QQ群
    /// </summary>
    public const string qq = "YOUR_QQ_GROUP_ID";

    public static bool isShowAd = true;
    public static bool isBuyJiaSu = false;

    static System.Random random = new System.Random();

    public static string GetEnumDescription(this Enum value)
    {
        FieldInfo field = value.GetType().GetField(value.ToString());
        // The enum value must have a field carrying DescriptionAttribute; otherwise field or
        // description is null and the call throws NullReferenceException.
        DescriptionAttribute description = field.GetCustomAttribute<DescriptionAttribute>();
        return description.Description;
    }

    public static string NumberToString(this long number)
    {
        // N0 with the invariant culture groups by commas with no decimals: 1234567 gives
        // 1,234,567.
        return number.ToString("N0", CultureInfo.InvariantCulture);
    }

    public static string NumberToString(this int number)
    {
        return ((long)number).NumberToString();
    }

    /// <summary>
    /// min 与 max 都可能取到
    /// </summary>
    public static int RandomInt(int min, int max)
    {
        // Next excludes its upper bound, so RandomInt(1, 3) gives 1, 2 or 3.
        return random.Next(min, max + 1);
    }

    public static bool RandomHit(double chance)
    {
        // NextDouble lies in [0, 1), so chance 0 never hits and chance 1 or more always does.
        return random.NextDouble() < chance;
    }

    /// <summary>
    /// 按权重抽取，返回下标
    /// </summary>
    public static int RandomHit(double[] chances)
    {
        double sum = 0;
        foreach (double chance in chances)
        {
            sum += chance;
        }
        // Example: weights {2, 0, 1} give sum 3; a draw of 2.5 leaves 0.5 after index 0, skips
        // index 1 and drops below zero at index 2, which is returned.
        double hit = random.NextDouble() * sum;
        int lastIndex = 0;
        for (int i = 0; i < chances.Length; i++)
        {
            // Non-positive weights are never picked; an empty array or one with no positive weight
            // returns 0.
            if (chances[i] <= 0)
            {
                continue;
            }
            lastIndex = i;
            hit -= chances[i];
            if (hit < 0)
            {
                return i;
            }
        }
        // Rounding can leave the draw at the very end of the sum.
        return lastIndex;
    }

    public static List<List<string>> ReadResourcesText(string path, string splitChar)
    {
        List<List<string>> rows = new List<List<string>>();
        TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        string[] lines = textAsset.text.TrimStart('\uFEFF').Replace("\r\n", "\n").Split('\n');
        foreach (string line in lines)
        {
            if (line.Trim() == string.Empty)
            {
                continue;
            }
            // StringSplitOptions.None keeps empty cells, so "a,,b" split on "," gives a, an empty
            // cell and b; blank and whitespace-only lines were dropped above.
            rows.Add(new List<string>(line.Split(new string[] { splitChar }, StringSplitOptions.None)));
        }
        return rows;
    }

    public static string MD5Code(string text)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
        StringBuilder code = new StringBuilder();
        foreach (byte b in hash)
        {
            // Two lowercase hex digits per byte, so the 16-byte hash becomes a 32-character
            // string.
            code.Append(b.ToString("x2"));
        }
        return code.ToString();
    }

    /// <summary>
    /// 文本显示的行数
    /// </summary>
    public static int GetTextLine(Text text)
    {
        // preferredHeight is the shown lines times the line height, fontSize * 1.2.
        return (int)Math.Round(text.preferredHeight / (text.fontSize * 1.2f));
    }
}

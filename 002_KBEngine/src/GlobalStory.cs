/*
 * Picks a random time, scene and role from three fixed eight-entry string tables. Each pick builds
 * a new Random seeded from four cryptographic random bytes. Seeding each pick this way keeps picks
 * made in quick succession from repeating the same sequence, as they could if Random were seeded
 * from the clock.
 */
using System;
using System.Security.Cryptography;

//
// GlobalStory.cs
// 剧情聊天的随机时间、场景、角色
//
public class GlobalStory
{
    private static readonly string[] sTimes = { "清晨", "午后", "黄昏", "深夜", "下雨的周末", "春节前夕", "毕业那天", "初雪的早上" };
    private static readonly string[] sScenes = { "海边", "图书馆", "咖啡馆", "校园操场", "山顶", "地铁站", "古镇小巷", "游乐园" };
    private static readonly string[] sRoles = { "同桌", "青梅竹马", "邻居", "网友", "学长学妹", "同事", "旅伴", "老同学" };

    /// 每次返回不同的种子, 连续创建的Random也不会得到相同序列
    public static int GetRandomSeed()
    {
        byte[] bytes = new byte[4];
        using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
        {
            rng.GetBytes(bytes);
        }
        // Turns the four random bytes into the seed, which can be any Int32 value, negative ones
        // included.
        return BitConverter.ToInt32(bytes, 0);
    }

    public static string GetRandomTime()
    {
        return Pick(sTimes);
    }

    public static string GetRandomScene()
    {
        return Pick(sScenes);
    }

    public static string GetRandomRole()
    {
        return Pick(sRoles);
    }

    private static string Pick(string[] sItems)
    {
        // Next(Length) returns an index from 0 to Length - 1, so with eight entries any of the
        // eight can come back.
        return sItems[new Random(GetRandomSeed()).Next(sItems.Length)];
    }
}

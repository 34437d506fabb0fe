/*
 * One skill row from Data/XML/RoleSkill, read through ConfigDataT, giving each id its cooldown,
 * name, tip text, unlock level and damage.
 */
using UnityEngine;

public class RoleSkill : ConfigDataT<RoleSkill>
{
    const string CONFIG_PATH = "Data/XML/RoleSkill";
    public static readonly string fileName = CONFIG_PATH;
    public int id { get; set; }
    public int cd { get; set; }
    public string name { get; set; }
    public string tips { get; set; }
    public int lockLevel { get; set; }
    public int skillHurt { get; set; }
}

/*
 * Builds menu data for a tree control from XML. GetTreeFromXml walks each eTreeMenu element, turns
 * its MenuItems children into MenuItems objects, and groups them into eTreeMenu instances. The
 * MenuItems constructors resolve each item's Path by prefixing the project namespace unless the
 * path contains ".xml". Some of them also fill in a default icon or a placeholder path when none
 * is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Xml.Linq;
using SL_EAL;

namespace eProjectLib
{
    /// <summary>
    /// To Hold Collection of Menu Items
    /// </summary>
    public class MenuItems
    {
        public string TreeItemName { get; set; }
        public string Icon { get; set; }
        public string Path { get; set; }
        public object Obj { get; set; }
        public MenuItems(string Item, string ePath, string eIcon, object eObj, string NameSpace)
        {
            Icon = eIcon;
            TreeItemName = Item;
            // The test ignores case: "Views/Menu.XML" is kept as it is, while "Views.Home" becomes
            // NameSpace + "Views.Home". ePath must not be null.
            if (!ePath.ToLower().Contains(".xml"))
            Path = NameSpace + ePath;
            else
                Path = ePath;

            Obj = eObj;
        }

        public MenuItems(string Item, string ePath, string eIcon, string NameSpace)
        {
            // An empty path falls back to NameSpace + "UnderContraction".
            if (ePath == "")
            {
                if (!ePath.ToLower().Contains(".xml"))
                Path = NameSpace + "UnderContraction";
                else
                    Path = "UnderContraction";
            }

            if (eIcon == "")
            {
                // An empty icon gets the same default image that the shorter constructors use.
                eIcon = "../Images/uc18.png";
            }

            Icon = eIcon;
            TreeItemName = Item;
            // An empty path keeps the fallback set above; any other path follows the same .xml
            // rule as the first constructor.
            if (ePath == "")
            {
            }
            else if (!ePath.ToLower().Contains(".xml"))
                Path = NameSpace + ePath;
            else
                Path = ePath;

            Obj = null;
        }

        public MenuItems(string Item, string ePath, string NameSpace)
        {
            Icon = "../Images/uc18.png";
            TreeItemName = Item;
            if (!ePath.ToLower().Contains(".xml"))
                Path = NameSpace + ePath;
            else
                Path = ePath;

            Obj = null;
        }

        public MenuItems(string Item, string NameSpace)
        {
            Icon = "../Images/uc18.png";
            TreeItemName = Item;
            // With no path given, the item always points at the placeholder; for example,
            // namespace "App." gives "App.UnderContraction".
            Path = NameSpace + "UnderContraction";
            Obj = null;
        }
    }

    /// <summary>
    /// To Hold Collection of Menu Items
    /// to be Bound to UI Tree
    /// </summary>
    public class eTreeMenu
    {
        public eTreeMenu(string name, List<MenuItems> item)
        {
            TreeItemName = name;
            Items = item;
        }
        public string TreeItemName { get; set; }
        public List<MenuItems> Items { get; set; }
    }

    /// <summary>
    /// Menu Entities used for a LOB App or U-RPT and so on
    /// </summary>
    public static class eTreeMenuEntity
    {
        public static List<eTreeMenu> GetTreeFromXml(XElement xml, string ProjectNameSpace)
        {
            // The separator is added once here so each constructor can concatenate directly; for
            // example, "App" and path "Views.Home" give "App.Views.Home".
            ProjectNameSpace += ".";
            //To Store the Tree Items
            List<eTreeMenu> nTM = new List<eTreeMenu>();
            List<MenuItems> MI;
            //Parent Items OR Tree Item ASC DESC ETC
            IEnumerable<XElement> eTree = from result in xml.Elements("eTreeMenu") select result;
            string TkT;
            IEnumerable<XElement> Child;
            //To Get the Child Items OR Menu Items
            string TreeItemName;
            string Icon;
            string Path;
            foreach (XElement Atag in eTree)
            {
                MI = new List<MenuItems>();
                // Attribute returns null when Name is missing, so a tree element without Name
                // throws NullReferenceException here.
                TkT = Atag.Attribute("Name").Value;
                Child = from result in Atag.Elements("MenuItems") select result;
                foreach (XElement CChild in Child)
                {
                    // Items with no TreeItemName value are skipped. A missing Icon or Path becomes
                    // "" so the constructors can apply their defaults.
                    if (!CChild.Attribute("TreeItemName").HasValue())
                    {
                        continue;
                    }
                    TreeItemName = CChild.Attribute("TreeItemName").Value;
                    if (CChild.Attribute("Icon").HasValue())
                        Icon = CChild.Attribute("Icon").Value;
                    else
                        Icon = "";
                    if (CChild.Attribute("Path").HasValue())
                        Path = CChild.Attribute("Path").Value;
                    else
                        Path = "";

                    // With Obj, the stored value is its string and no defaults apply: an empty
                    // icon stays "" and an empty path becomes just the namespace.
                    if (CChild.Attribute("Obj").HasValue())
                        MI.Add(new MenuItems(TreeItemName, Path, Icon,
                            CChild.Attribute("Obj").Value.ToString(), ProjectNameSpace));
                    else
                        MI.Add(new MenuItems(TreeItemName, Path, Icon, ProjectNameSpace));
                }
                // Trees whose children were all skipped, or that had none, are left out of the
                // result.
                if (MI.Count > 0)
                {
                    nTM.Add(new eTreeMenu(TkT, MI));
                }
            }
            return nTM;
        }
    }
}

/*
 * Static helpers that read and write the application's config file through
 * Common.Settings.Settings, opening a new Settings on Const.ConfigFilePathname in every call.
 * Besides plain key lookups, they manage a DisabledGalleries node whose Gallery children carry
 * UserGallery, NameZh and NameEn attributes. DisableGallery adds a child, EnableGallery removes
 * one by name, RemoveAllGalleryEnableSetting clears the node, and GetDisableGalleries reads the
 * children back as DisabledGalleryItem objects. Every method catches all exceptions, so writes
 * fail silently and reads return null on failure.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Common.Settings;
using System.Xml;
using yaanp.Models;

namespace yaanp.UiUtilities
{
    public class YaanpSetting
    {
        /// <summary>
        /// Any exception while opening or writing the settings is swallowed, so callers get no sign
        /// that the value was not stored.
        /// </summary>
        public static void SetSetting(string key, string value)
        {
            try
            {
                var settings = new Common.Settings.Settings(Const.ConfigFilePathname);
                settings.SetValueByKey(key, value);
            }
            catch(Exception e)
            {
                
            }
        
        }
        public static string GetSetting(string key)
        {
            string value=null;
            try
            {
                var settings = new Common.Settings.Settings(Const.ConfigFilePathname);
                // The result is cast to string, so a stored value that is not a string throws and,
                // like any other failure, comes back as null.
                value = (string)settings.GetValueByKey(key);
            }
            catch(Exception e)
            {
                value = null;
            }
            return value;
        }
        public static string GetSettingAttribution(string key,string attribution)
        {
            string value = null;
            try
            {
                var settings = new Common.Settings.Settings(Const.ConfigFilePathname);
                value = (string)settings.GetValueByKeyAndAttribution(key,attribution);
            }
            catch (Exception e)
            {
                value = null;
            }
            return value;
        }

        public static List<DisabledGalleryItem> GetDisableGalleries()
        {
            List<DisabledGalleryItem> list = new List<DisabledGalleryItem>();
            try
            {
                var settings = new Common.Settings.Settings(Const.ConfigFilePathname);
                XmlNodeList nodeList = settings.GetChildNodeOfKeyNode("DisabledGalleries");
                for (int i = 0; i < nodeList.Count; i++)
                {
                    DisabledGalleryItem item = new DisabledGalleryItem();
                    // Convert.ToBoolean parses the text without regard to case, so the "True" or
                    // "False" that DisableGallery writes with bool.ToString reads back correctly.
                    bool isUserGallery = Convert.ToBoolean(nodeList[i].Attributes["UserGallery"].InnerText);
                    item.IsUserGallery = isUserGallery;
                    item.NameZh = nodeList[i].Attributes["NameZh"].InnerText;
                    item.NameEn = nodeList[i].Attributes["NameEn"].InnerText; 
                    list.Add(item);
                }
            }
            catch (Exception e)
            {
                // If any single child is missing an attribute, the whole result becomes null
                // rather than a partial list, so callers must check for null as well as for an
                // empty list.
                list = null;
                
            }
            return list;
        }



        public static void EnableGallery(string galleryName)
        {
            string nodeKey;
            // When the culture matches EN-US, the gallery is matched on its NameZh attribute;
            // otherwise it is matched on NameEn.
            if (Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals("EN-US"))
            {
                nodeKey = "NameZh";
            }
            else
            {
                nodeKey = "NameEn";
            }
            try
            {
                var settings = new Common.Settings.Settings(Const.ConfigFilePathname);
                settings.RemoveChildNode("DisabledGalleries", nodeKey, galleryName);
            }
            catch (Exception e)
            {
            }
        }

        public static void DisableGallery(bool isUserGallery,string nameZh,string nameEn)
        {
            try
            {
                var settings = new Common.Settings.Settings(Const.ConfigFilePathname);
                string[] keyList = new string[] { "UserGallery", "NameZh", "NameEn" };
                string[] valueList = new string[] { isUserGallery.ToString(), nameZh, nameEn };
                settings.InsertChildNode("DisabledGalleries", "Gallery", keyList, valueList);
            }
            catch (Exception e)
            {

            }
        }
        public static void RemoveAllGalleryEnableSetting()
        {
            try
            {
                var settings = new Common.Settings.Settings(Const.ConfigFilePathname);
                settings.RemoveChildNode("DisabledGalleries");
            }
            catch (Exception e)
            {

            }
        }
    }
}

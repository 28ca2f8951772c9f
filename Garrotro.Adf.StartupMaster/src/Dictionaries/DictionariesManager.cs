/*
 * Keeps all reference dictionaries in one lazily built singleton. The first read of Instance loads
 * seven XML files from the session's configuration base into DictionaryElement objects keyed by
 * Russian names. The remaining members only read that map or the master-info data. When a name is
 * unknown, lookups return null or empty lists instead of throwing. IsDepartment combines the
 * industry-branch dictionary with the stored IndustryBranchID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Garrotro.Adf.StartupMaster.Core;

namespace Garrotro.Adf.StartupMaster.Dictionaries
{
    public class DictionariesManager
    {
        /// <summary>
        /// Set by the first successful read of Instance, and reset to null if loading fails.
        /// </summary>
        private static DictionariesManager classElement;
        private Dictionary<String, DictionaryElement> dictionaries;

        private DictionariesManager() 
        {
            dictionaries = new Dictionary<String, DictionaryElement>();
        }

        /// <summary>
        /// If any file fails to load, the partly filled instance is discarded and the exception is
        /// rethrown. The next access then retries the whole load, instead of returning a manager
        /// with some dictionaries missing.
        /// </summary>
        public static DictionariesManager Instance 
        {
            get 
            {
                if (classElement == null) 
                {
                    classElement = new DictionariesManager();
                    try
                    {
                        classElement.InitializeDictionaries();
                    }
                    catch
                    {
                        classElement = null;
                        throw;
                    }
                }
                return classElement; 
            }
        }

        /// <summary>
        /// Writes through classElement, which is this same object because Instance calls this
        /// method right after assigning it. Each key must be unique, since Dictionary.Add throws on
        /// a duplicate. A failure in any one XDocument.Load stops the rest.
        /// </summary>
        private void InitializeDictionaries() 
        {

            //вид деятельности
            classElement.dictionaries.Add("Сферы_деятельности", new DictionaryElement(
                XDocument.Load(StartupMasterApp.Instance.Session.BaseUriConfig + "MasterData/industryBranch.xml").Root));
            //Валюты и страны
            classElement.dictionaries.Add("Валюты_и_страны", new DictionaryElement(
                XDocument.Load(StartupMasterApp.Instance.Session.BaseUriConfig + "MasterData/currency.xml").Root));
            //Должности
            classElement.dictionaries.Add("Должности", new DictionaryElement(
                XDocument.Load(StartupMasterApp.Instance.Session.BaseUriConfig + "MasterData/position.xml").Root));
            //Квалификации
            classElement.dictionaries.Add("Квалификации", new DictionaryElement(
                XDocument.Load(StartupMasterApp.Instance.Session.BaseUriConfig + "MasterData/qualification.xml").Root));
            //Праздничные дни
            classElement.dictionaries.Add("Праздничные_дни", new DictionaryElement(
                XDocument.Load(StartupMasterApp.Instance.Session.BaseUriConfig + "MasterData/holidays.xml").Root));
            //Типы затрат
            classElement.dictionaries.Add("Типы_затрат", new DictionaryElement(
                XDocument.Load(StartupMasterApp.Instance.Session.BaseUriConfig + "MasterData/expenseCode.xml").Root));
            //Виды деятельности
            classElement.dictionaries.Add("Виды_деятельности", new DictionaryElement(
                XDocument.Load(StartupMasterApp.Instance.Session.BaseUriConfig + "MasterData/activityType.xml").Root));
        }

        public DictionaryElement GetDictionaryByName(String name) 
        {
            if (dictionaries.ContainsKey(name))
                return dictionaries[name];
            return null;
        }

        /// <summary>
        /// Collects the values of the named column from every item of the dictionary's first sheet,
        /// skipping items that lack it. An unknown dictionary gives an empty list. Only string
        /// options are searched, so a column whose values were parsed as numbers or dates is never
        /// returned.
        /// </summary>
        public List<Object> GetStringCollection(String dictionaryName, String columnName) 
        {
            List<Object> stringCollection = new List<Object>();
            if (GetDictionaryByName(dictionaryName) != null)
            {
                DictionaryElement dictionary = GetDictionaryByName(dictionaryName);
                foreach (DictionaryItem dictionaryItem in dictionary.FirstSheet)
                {
                    if (dictionaryItem.StringOptions.ContainsKey(columnName))
                        stringCollection.Add(dictionaryItem.StringOptions[columnName]);
                }
            }
            return stringCollection;
        }

        /// <summary>
        /// True only when the stored IndustryBranchID selects a branch row whose Код_РМ is exactly
        /// DEPARTMENT. It is false when the extra value or the dictionary is missing.
        /// </summary>
        public bool IsDepartment
        {
            get
            {
                DictionaryElement IndustryBranchDictionary = GetDictionaryByName("Сферы_деятельности");

                if (StartupMasterApp.Instance.ExtraValues.ContainsKey("IndustryBranchID") && IndustryBranchDictionary != null)
                {
                    int industryBranchId = StartupMasterApp.Instance.ParseIntExtra("IndustryBranchID", IndustryBranchDictionary.FirstSheet.Count);
                    return IndustryBranchDictionary.FirstSheet[industryBranchId].StringOptions.ContainsKey("Код_РМ")
                        && IndustryBranchDictionary.FirstSheet[industryBranchId].StringOptions["Код_РМ"] == "DEPARTMENT";
                }

                return false;
            }
        }

        /// <summary>
        /// Reads the children of the master-info node name + "List" and returns their non-blank
        /// Description attributes in document order. Children without the attribute are skipped,
        /// and a missing node gives an empty list.
        /// </summary>
        public List<string> LoadDictionary(string name)
        {
            List<string> positionList = new List<string>();
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode(name + "List") != null)
            {
                foreach (XElement Node in StartupMasterApp.Instance.MasterSync.GetMasterInfoNode(name + "List").Elements())
                {
                    if (Node.Attribute("Description") != null)
                    {
                        if (!String.IsNullOrWhiteSpace(Node.Attribute("Description").Value))
                        {
                            positionList.Add(Node.Attribute("Description").Value);
                        }
                    }
                }
            }
            return positionList;
        }

    }
}

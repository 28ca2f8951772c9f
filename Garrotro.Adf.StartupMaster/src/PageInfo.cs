/*
 * Describes one page entry by its fixed text values (title, page and menu headers, type, container
 * title, path) and keeps mutable flags for enabled, passed and finish state, plus a list of extra
 * option strings that callers fill in. All text values are set once in the constructor and exposed
 * read-only.
 */
using System.Collections.Generic;

namespace Garrotro.Adf.StartupMaster
{
    public class PageInfo
    {
        private string _title;
        private string _pageHeader;
        private string _menuHeader;
        private string _type;
        private string _containerTitle;
        private string _path;
        private bool _isEnabled;
        private bool _isPassed;
        private bool _isFinish;
        private List<string> _additionalOptions;
        
        public PageInfo( string title_temp, string pageHeader_temp, string menuHeader_temp, string type_temp, string containerTitle, string path_temp, bool isFinish )
        {
            _title = title_temp;
            _pageHeader = pageHeader_temp;
            _menuHeader = menuHeader_temp;
            _type = type_temp;
            _containerTitle = containerTitle;
            _path = path_temp;
            // Every page starts enabled; only the IsEnabled setter can turn it off.
            _isEnabled = true;
            _isFinish = isFinish;
            // The options list is created empty here, so AdditionalOptions is never null unless
            // code in this class replaces it.
            _additionalOptions = new List<string>();
            // A page starts as passed only when its type is exactly "menuItem"; the comparison is
            // ordinal and case-sensitive, so "MenuItem" yields false.
            _isPassed = _type == "menuItem";		
        }
        
        public string Title
        {
            get { return _title; }
        }
        
        public string PageHeader
        {
            get { return _pageHeader; }
        }
        
        public string MenuHeader
        {
            get { return _menuHeader; }
        }
        
        public string Type
        {
            get { return _type; }
        }
        
        public string ContainerTitle
        {
            get { return _containerTitle; }
        }
        
        public string Path
        {
            get { return _path; }
        }
        
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }
        
        public bool IsPassed
        {
            get
            {
                return _isPassed;
            }
            set
            {
				_isPassed = value;
			}
        }
        
        public bool IsFinish
        {
            get { return _isFinish; }
            set { _isFinish = value; }
        }
        
        /// <summary>
        /// Returns the same list instance each time, so callers add or remove options on it
        /// directly and every holder of the page sees the change.
        /// </summary>
        public List<string> AdditionalOptions
        {
            get { return _additionalOptions; }
        }
    }
}

/*
 * Carries the same properties as SavedCrmView and also implements ICRMView, so code working
 * through the interface can treat both types alike. Every property reads and writes its backing
 * field directly, with no checks, no link between properties and no notice when a value changes.
 */
using System;
using SilverlightGrid.Model;

namespace SilverlightGrid.Model
{
    public class UserDefinedCrmView : ICRMView
    {
        public UserDefinedCrmView()
        {
        }

        string _fetchXml;
        public string FetchXml
        {
            get { return _fetchXml; }
            set { _fetchXml = value; }
        }

        string _viewEntityName;
        public string ViewEntityName
        {
            get { return _viewEntityName; }
            set { _viewEntityName = value; }
        }

        string _layOutXml;
        public string LayOutXml
        {
            get { return _layOutXml; }
            set { _layOutXml = value; }
        }

        Guid _viewID;
        public Guid ViewID
        {
            get { return _viewID; }
            set { _viewID = value; }
        }

        string _viewName;
        public string ViewName
        {
            get { return _viewName; }
            set { _viewName = value; }
        }

        bool _isUserQuery;
        public bool IsUserQuery
        {
            get { return _isUserQuery; }
            set { _isUserQuery = value; }
        }

        bool _isDefault;
        public bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

        DateTime _createdDate;
        /// <summary>
        /// CreatedDate is stored as given: nothing here fills it from the clock or changes its
        /// DateTimeKind, so it keeps the DateTime default unless a caller assigns it.
        /// </summary>
        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

    }
}

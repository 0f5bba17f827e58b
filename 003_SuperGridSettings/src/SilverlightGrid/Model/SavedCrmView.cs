/*
 * Holds one view's settings as plain mutable properties used through ICRMView. Each property reads
 * and writes its own private field with no validation, conversion or change notification, so a
 * caller fills the object by setting properties after construction and reads back exactly what it
 * stored.
 */
using System;
using SilverlightGrid.Model;

namespace SilverlightGrid.Model
{
    public class SavedCrmView : ICRMView
    {
        /// <summary>
        /// Assigns nothing, so the string fields stay null and the Guid, bool and DateTime fields
        /// keep their type defaults until a caller sets them.
        /// </summary>
        public SavedCrmView()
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
        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

    }
}

/*
 * Holds one entity's ribbon customisation pieces as XElement lists (custom actions, command
 * definitions, enable and display rules) with two grid flags and two name strings. It has no
 * logic: each property reads and writes its backing field directly, so the lists stay null until
 * assigned and a caller's list is kept by reference, so later changes to it show through here.
 */
using System.Xml.Linq;
using System.Collections.Generic;

namespace LANTEBEX.RibbonEditor
{
    public class EntityRibbon
    {
        /// <summary>
        /// Backing field for CustomAction; the other backing fields are declared after the
        /// properties.
        /// </summary>
        List<XElement> _customAction;
        public List<XElement> DisplayRule
        {
            get
            {

                return _displayRule;
            }
            set
            {
                _displayRule = value;
            }
        }

        public List<XElement> EnableRule
        {
            get
            {

                return _enableRule;
            }
            set
            {
                _enableRule = value;
            }
        }

        public List<XElement> CommandDefinition
        {
            get
            {

                return _commandDefinition;
            }
            set
            {
                _commandDefinition = value;
            }
        }
        public List<XElement> CustomAction
        {
            get
            {

                return _customAction;
            }
            set
            {
                _customAction = value;
            }
        }

        /// <summary>
        /// Subgrid and Maingrid are independent flags that default to false; nothing here keeps
        /// them exclusive.
        /// </summary>
        public bool Subgrid
        {
            get
            {
                return _subgrid;
            }
            set
            {
                _subgrid = value;
            }
        }

        public bool Maingrid
        {
            get
            {
                return _maingrid;
            }
            set
            {
                _maingrid = value;
            }
        }

        public string EntityName
        {
            get
            {
                return _entityName;
            }
            set
            {
                _entityName = value;
            }
        }

        /// <summary>
        /// Stored separately from EntityName; nothing here keeps the two in step.
        /// </summary>
        public string LogicalName
        {
            get
            {
                return _logicalName;
            }
            set
            {
                _logicalName = value;
            }
        }
        List<XElement> _commandDefinition;
        List<XElement> _enableRule;
        List<XElement> _displayRule;
        bool _maingrid;
        bool _subgrid;
        string _logicalName;
        string _entityName;

    }
}

/*
 * Describes a saved view as read-write properties: its query and column layout as XML strings,
 * target entity, identity, name, flags and creation date.
 */
using System;
namespace SilverlightGrid.Model
{
	public interface ICRMView
	{
		string FetchXml
		{
			get;
			set;
		}

		string ViewEntityName
		{
			get;
			set;
		}

		string LayOutXml
		{
			get;
			set;
		}

		Guid ViewID
		{
			get;
			set;
		}

		string ViewName
		{
			get;
			set;
		}

		bool IsDefault
		{
			get;
			set;
		}

		bool IsUserQuery
		{
			get;
			set;
		}

		DateTime CreatedDate
		{
			get;
			set;
		}
	}
}

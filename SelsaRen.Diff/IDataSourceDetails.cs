/*
 * Describes a display of data source details: a write-only image, a header and a footer, three
 * numbered header texts and three numbered descriptions. It also offers SetDatasource, which takes
 * an IDatabaseInfo, and Clear.
 */
using System.Drawing;
using SelsaRen.Common.Db;

namespace SelsaRen.Diff
{
	public interface IDataSourceDetails
	{
		Image DatasourceImage
		{
			set;
		}

		string HeaderText
		{
			get;
			set;
		}

		string FooterText
		{
			get;
			set;
		}

		string HeaderText1
		{
			get;
			set;
		}

		string HeaderText2
		{
			get;
			set;
		}

		string HeaderText3
		{
			get;
			set;
		}

		string Description1
		{
			get;
			set;
		}

		string Description2
		{
			get;
			set;
		}

		string Description3
		{
			get;
			set;
		}

		void SetDatasource(IDatabaseInfo dbi);
		void Clear();
	}
}

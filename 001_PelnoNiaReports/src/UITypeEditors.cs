/*
 * Type converters that limit which objects a designer offers for reference-typed properties:
 * ReferenceConverter gathers candidates of the base type passed to its constructor, and each
 * IsValueAllowed override filters that list.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using PelnoNia.Reports;

namespace PelnoNia.Reports
{
    /// <summary>
    /// Provides a type converter to convert DataSource type objects
    /// to and from a different format.
    /// </summary>
    sealed internal class XLRDataSourceConverter : ReferenceConverter
    {
        public XLRDataSourceConverter()
            : base(typeof(IListSource))
        {
        }

        /// <summary>
        /// Only DataTable and DataSet pass, although the base type admits any IListSource.
        /// </summary>
        protected override bool IsValueAllowed(ITypeDescriptorContext context, Object value)
        {
            if (value is DataTable || value is DataSet)
                return true;
            return false;
        }
    }

    sealed internal class XLRMultisheetSourceNameConverter : ReferenceConverter
    {
        public XLRMultisheetSourceNameConverter()
            : base(typeof(XLRDatasource))
        {
        }

        /// <summary>
        /// Treats the edited object as an XLReport; a data source qualifies only if it belongs to
        /// that report's own Datasources collection.
        /// </summary>
        protected override bool IsValueAllowed(ITypeDescriptorContext context, Object value)
        {
            if (value is XLRDatasource)
            {
                if (!(value as XLRDatasource).Collection.Equals((context.Instance as XLReport).Datasources))
                    return false;
                return true;
            }
            return false;
        }
    }

    sealed internal class XLRMasterSourceConverter : ReferenceConverter
    {
        public XLRMasterSourceConverter()
            : base(typeof(XLRDatasource))
        {
        }

        /// <summary>
        /// Treats the edited object as an XLRDatasource; a candidate master must sit in the same
        /// collection and must not be that data source, so a source cannot be its own master.
        /// </summary>
        protected override bool IsValueAllowed(ITypeDescriptorContext context, Object value)
        {
            if (value is XLRDatasource)
            {
                if (value.Equals(context.Instance) 
                    || !(value as XLRDatasource).Collection.Equals((context.Instance as XLRDatasource).Collection))
                    return false;
                return true;
            }
            return false;
        }
    }
}//namespace PelnoNia.Reports

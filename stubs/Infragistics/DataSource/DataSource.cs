// Stand-in for Infragistics.Win.UltraWinDataSource: UltraDataSource and its band's columns, plain storage
// (the program builds it in designer code but never binds or reads it).
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataSource : Component, ISupportInitialize
    {
        private readonly UltraDataBand m_band = new UltraDataBand();

        public UltraDataSource(IContainer container)
        {
            container.Add(this);
        }

        public UltraDataBand Band { get { return m_band; } }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UltraDataBand
    {
        private readonly UltraDataColumnsCollection m_columns = new UltraDataColumnsCollection();
        public UltraDataColumnsCollection Columns { get { return m_columns; } }
    }

    public class UltraDataColumnsCollection
    {
        private readonly List<UltraDataColumn> m_items = new List<UltraDataColumn>();
        public void AddRange(object[] columns)
        {
            foreach (object c in columns)
                m_items.Add((UltraDataColumn)c);
        }
    }

    public class UltraDataColumn
    {
        /// <summary>
        /// The key is dropped in this stub; an Infragistics column keeps it as its Key.
        /// </summary>
        public UltraDataColumn(string key) { }
        public Type DataType { get; set; }
    }
}

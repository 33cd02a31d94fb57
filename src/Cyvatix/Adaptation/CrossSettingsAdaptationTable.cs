/*
 * Stores optional flags in a grid keyed by scale coefficient and form factor. The rows, columns
 * and cells are kept as flat lists that Unity can serialize. The indexer reads a cell only when
 * both its row and column are registered, but writes or deletes cells either way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.Adaptation
{
    /// <summary>
    /// A table of flags by scale coefficient (rows) and form factor (columns). Kept as lists,
    /// which Unity serializes; a cell never set reads as null.
    /// </summary>
    [Serializable]
    public class CrossSettingsAdaptationTable
    {
        [SerializeField]
        private List<ScaleCoefficientTypes> m_rows = new List<ScaleCoefficientTypes>();
        [SerializeField]
        private List<FormFactorTypes> m_columns = new List<FormFactorTypes>();
        [SerializeField]
        private List<Cell> m_cells = new List<Cell>();

        [Serializable]
        private class Cell
        {
            public ScaleCoefficientTypes row;
            public FormFactorTypes column;
            public bool value;
        }

        public bool? this[ScaleCoefficientTypes row, FormFactorTypes column]
        {
            get
            {
                Cell cell = m_cells.Find(c => c.row == row && c.column == column);
                // A cell set before its row or column is added reads as null until AddRow and
                // AddColumn register both.
                return cell != null && m_rows.Contains(row) && m_columns.Contains(column) ? cell.value : (bool?)null;
            }
            set
            {
                // Removes any existing cell for the pair first, so each pair has at most one;
                // assigning null only deletes.
                m_cells.RemoveAll(c => c.row == row && c.column == column);
                if (value.HasValue)
                {
                    m_cells.Add(new Cell { row = row, column = column, value = value.Value });
                }
            }
        }

        public void AddRow(ScaleCoefficientTypes row)
        {
            // Adding a row twice keeps a single entry.
            if (!m_rows.Contains(row))
            {
                m_rows.Add(row);
            }
        }

        public void AddColumn(FormFactorTypes column)
        {
            if (!m_columns.Contains(column))
            {
                m_columns.Add(column);
            }
        }
    }
}

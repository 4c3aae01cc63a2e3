/*
 * Holds CSV content as a DataTable with a field name list, and signals listeners through
 * PropertyChanged when SetFlag turns true.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
namespace PrjDoc.Common
{
    public class CsvRead : INotifyPropertyChanged
    {
        private bool _SetFlag;
        public bool SetFlag
        {
            // Write-only; repeated or false values raise nothing, so SetFlag must be set false
            // before another true notifies again.
            set
            {
                if (_SetFlag == value) return;
                _SetFlag = value;
                if (_SetFlag)
                {
                    NotifyPropertyChanged();
                }
            }
        }
        public DataTable CsvDataTable { get; set; }
        public List<string> FieldList { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName passes "SetFlag" when called from its setter.
        /// </summary>
        void NotifyPropertyChanged([CallerMemberName] string propertyName = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}

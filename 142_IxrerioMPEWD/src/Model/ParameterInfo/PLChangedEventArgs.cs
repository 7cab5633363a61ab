/*
 * Event argument types for changes to a price list code, a jurisdiction and a labor efficiency
 * setting. Each carries the new value, set by its constructor, and a writable Cancel flag. The
 * price list variant also carries currency and default-jurisdiction flags and the previous
 * jurisdiction code.
 */
namespace Ixrerio.MP.EWD.Model.ParameterInfo {
    using System;
    using Ixrerio.Data;

    public class PLChangedEventArgs : EventArgs {
        public string PLCode { get; set; }

        public bool Cancel { get; set; }

        public bool CurrencyChanged { get; set; }

        public bool ChangedDefJur { get; set; }

        public string OldJuris { get; set; }

        public PLChangedEventArgs(string plCode) {
            this.PLCode=plCode;
        }
    }

    public class JurisChangedEventArgs : EventArgs {
        public string JurisCode { get; set; }

        public bool Cancel { get; set; }

        public JurisChangedEventArgs(string jurisCode) {
            this.JurisCode=jurisCode;
        }
    }

    public class LabEffChangedEventArgs : EventArgs {
        public LaborEfficienciesType LaborEfficiency { get; set; }

        public bool Cancel { get; set; }

        public LabEffChangedEventArgs(LaborEfficienciesType labEff) {
            this.LaborEfficiency=labEff;
        }
    }
}

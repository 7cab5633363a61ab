/*
 * Carries a profile and a claim number as event data; the constructor sets both, and either can
 * still be reassigned afterwards.
 */
using Core.Data.VelmeRo;
using Core.Sys;
using System;

namespace Core.Busi.VelmeRo {

    public class ClaimNumberEventArgs : EventArgs {

        public ClaimNumberEventArgs(string profile, string claimNum) {
            Profile = profile;
            ClaimNum = claimNum;
        }
        public string ClaimNum {
            get; set;
        }
        public string Profile {
            get; set;
        }
    }
}

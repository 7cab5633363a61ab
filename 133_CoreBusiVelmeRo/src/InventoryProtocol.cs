/*
 * Reports inventory state to the server as a step machine driven by DoStep. Step 0 sends a punch
 * card, and step 1 requests the product file only when inventory updates are wanted and
 * maintenance is allowed. The punch card is a string with one status digit per inventory ID at
 * position ID-1, with '0' filling unset slots. A shorter form that drops trailing '0's and jumps
 * over long runs of them is sent instead when it is shorter than the full card.
 */
using System.Collections.Generic;
using System.Text;
using Core.Busi.VelmeRo;
using Core.Data;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.Sys;
using static Core.Busi.GlobalXCMILSearch;

namespace Core.Busi.VelmeRo
{
    // --------------------------------------------------------------------
    internal class InventoryProtocol : Protocol
    {
        // --------------------------------------------------------------------
        internal InventoryProtocol(ProtocolManager manager) : base(manager)
        {
        }

        // --------------------------------------------------------------------
        internal override void DoStep()
        {
            // _step advances before each case runs, so each call handles one step.
            switch (_step++)
            {
                case 0:
                    //Build the punchcard
                    _mgr.CallSendReceive(Opcode.Punchcard2, GetPunchCard(), Opcode.CorrectedCDKey, ExceptionType.GenericError);
                    break;

                case 1:
                    if (_mgr.DoInventoryUpdates && _mgr.CoreState.CoreTables.ProfileMethods.IsMaintAllowed)
                    {
                        // CanEnableAddress is set only when the product file is requested.
                        _mgr.CallSendReceive(Opcode.ProductFile, Opcode.CorrectedCDKey, ExceptionType.GenericError);
                        _mgr.CanEnableAddress = true;
                    }
                    else
                    {
                        _mgr.Ready();
                    }
                    break;

                case 2:
                    _mgr.Ready();
                    break;

                case 3:
                    _mgr.Return();
                    break;
            }
        }

        // --------------------------------------------------------------------
        private string GetPunchCard()
        {
            var punchCard = new StringBuilder(); // this is what we're building and returning
            var coreState = _mgr.CoreState;

            var coreTables = coreState.CoreTables;

            var invTbl = coreTables.Inventory;
            InventoryRecord[] invRecs;
            // Without inventory records the card stays empty, and an empty string is sent.
            if (invTbl.GetRecords(-1, out invRecs)
                && invRecs.Length > 0)
            {
                var installedNames = new List<string>();
                // Codes of the valid installed QuickEst profiles, used to decide whether a current
                // item still needs to run.
                foreach (var installedRec in coreTables.GetInstalledProfileRecs(ApplicationEnum.QuickEst, false, false))
                {
                    if (installedRec.IsValid(false))
                    {
                        installedNames.Add(installedRec.Profile.Code);
                    }
                }

                foreach (var invRec in invRecs)
                {
                    var id = invRec.ID;
                    if (id < 0)
                    {
                        continue; // error
                    }

                    var status = invRec.Status;
                    if (invRec.Target == InventoryTargetEnum.Us)
                    {
                        // All records with this ID are checked together, not just this one.
                        if (status == InventoryStatusEnum.Current
                            && InventoryRecord.NeedsToRunForProfiles(GetInventoryItemRecords(invRecs, id), installedNames, _mgr.ProfilesToForceToUpdate))
                        {
                            // This is a bit of a kludge; we need to be able to temporarily change this status to not include
                            // this item in the updates, so that it doesn't run even though the profile is marked as current...
                            status = InventoryStatusEnum.Ignored;
                        }

                        if (status != InventoryStatusEnum.Ignored &&
                            invRec.Type == SmartObjectTypeEnum.MILUpdate &&
                            !MILSearch.IsMILDownloaded)
                        {
                            // MIL is not intended to be updated until it is in use, so
                            // override any other punchcard status
                            status = InventoryStatusEnum.Ignored;
                        }

                        // A later record with the same ID overwrites the slot written by an
                        // earlier one.
                        SetPunchCardSlot(punchCard, id, status);
                    }
                    else if (invRec.Target == InventoryTargetEnum.Client)
                    {
                        // Client items are written with their stored status, without the
                        // forced-ignore checks applied to Us items; records for any other target
                        // write nothing.
                        SetPunchCardSlot(punchCard, id, status);
                    }
                }
            }

            // create "small" punchcard if it is shorter

            var punchCardString = punchCard.ToString();
            {
                var smallCard = CollapsePunchCard(punchCardString);
                // The collapsed form is used only when it is strictly shorter. For example,
                // "#1:0012" is longer than "0012", so "0012" is sent.
                return smallCard.Length < punchCardString.Length
                    ? smallCard
                    : punchCardString;
            }
        }

        // --------------------------------------------------------------------
        private static InventoryRecord[] GetInventoryItemRecords([NotNull] IEnumerable<InventoryRecord> recs, int id)
        {
            var selectedRecs = new List<InventoryRecord>();
            foreach (var rec in recs)
            {
                if (rec.ID == id)
                {
                    selectedRecs.Add(rec);
                }
            }

            return selectedRecs.ToArray();
        }

        // --------------------------------------------------------------------
        private static string CollapsePunchCard([NotNull] string punchCard)
        {
            // get rid of trailing "ignored"
            int lastChar = punchCard.Length;
            // Trailing '0' slots are dropped, so a card made only of '0's collapses to an empty
            // string.
            while (lastChar > 0 && punchCard[lastChar - 1] == '0')
            {
                lastChar--;
            }

            StringBuilder collapsed = new StringBuilder();
            if (lastChar > 0)
            {
                collapsed.Append("#");

                for (int x = 0; x < lastChar; ++x)
                {
                    if (punchCard[x] == '0')
                    {
                        int start = x;
                        // x stops on the next non-zero character, which always exists before
                        // lastChar because the trailing '0's were trimmed.
                        while (++x < punchCard.Length && punchCard[x] == '0')
                            ;

                        int count = x - start;
                        // The jump marker names the one-based position of that non-zero character,
                        // with a comma before every marker except the first.
                        var skipped = string.Format("{0}{1}:",
                            collapsed.Length == 1 ? string.Empty : ",", x + 1); // one based

                        // A run is replaced by the marker only when the marker is shorter. For
                        // example, "1000000002" becomes "#1:1,10:2", while a run of two '0's is
                        // kept as "00".
                        if (skipped.Length < count)
                        {
                            collapsed.Append(skipped);
                        }
                        else
                        {
                            // insert "1:" just in case first entry is skipped
                            if (collapsed.Length == 1)
                            {
                                collapsed.Append("1:");
                            }

                            collapsed.Append(new string('0', count));
                        }
                    }

                    // Every collapsed card starts with a position, so literal content at the start
                    // is given "1:".
                    if (collapsed.Length == 1)
                    {
                        // insert "1:" just in case first entry is skipped
                        collapsed.Append("1:");
                    }

                    collapsed.Append(punchCard[x]);
                }
            }

            return collapsed.ToString();
        }

        // --------------------------------------------------------------------
        private static void SetPunchCardSlot([NotNull] StringBuilder card, int slot, InventoryStatusEnum status)
        {
            // Slots are one-based, so zero and negative IDs are skipped.
            if (slot <= 0)
            {
                return; // Invalid.
            }

            var length = card.Length;
            if (length < slot)
            {
                // A short card is padded with '0'; e.g. slot 3 on an empty card gives "00"
                // followed by the status digit.
                card.Append('0', slot - length);
            }

            // Only the first character of the status's integer value is written.
            card[slot - 1] = ((int)status).ToString()[0];
        }
    }
}

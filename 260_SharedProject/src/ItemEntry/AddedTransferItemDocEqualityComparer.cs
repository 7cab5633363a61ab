/*
 * Decides when two transfer items count as the same added item. A null on either side, including
 * both sides, is never equal. Two DEMAND items match on code alone; other items must also share
 * source, tags and web URL. The hash uses only the code, so items that are equal always hash
 * alike.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;
using SourceEnum = Core.Data.SearchResultItem.SourceEnum;

namespace Shared.Project.ItemEntry {
	public class AddedTransferItemDocEqualityComparer : IEqualityComparer<TransferItemDoc> {
		public bool Equals(TransferItemDoc doc1, TransferItemDoc doc2) {
			if (doc1 == null || doc2 == null) {
				return false;
			}
			//if both transfer item docs are demand item docs, compare their code. Otherwise, compare their cat/sel
			if (doc1.Source == SourceEnum.DEMAND && doc2.Source == SourceEnum.DEMAND) {
				return doc1.GetCode().Equals(doc2.GetCode());
			} else {
				return doc1.Source == doc2.Source &&
					doc1.GetCode().Equals(doc2.GetCode()) &&
					doc1.Tags.Equals(doc2.Tags) &&
					doc1.WebURL.Equals(doc2.WebURL);
			}
		}

		public int GetHashCode(TransferItemDoc obj) {
			// Both branches of Equals require equal codes, so hashing the code alone stays
			// consistent with Equals; a null item or code hashes to 0.
			return obj?.GetCode()?.GetHashCode() ?? 0;
		}
	}
}

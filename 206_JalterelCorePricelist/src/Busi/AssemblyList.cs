/*
 * Groups assembly entries into separate labor, material and equipment lists. Adding an entry whose
 * component already appears in that list overwrites its yield and supporting event and flags which
 * one changed, so a list built only through the Add methods holds one entry per component. IsEqual
 * compares the three lists pairwise by component, ignoring entry order.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Busi
{
	public class AssemblyInstance
	{
		public AssemblyContents contents;
		public bool directYieldDiffers;
		public bool supportingEventDiffers;
	}

	public class AssemblyList
	{
		public AssemblyList()
		{
			LabAsmList = new List<AssemblyInstance>();
			MatAsmList = new List<AssemblyInstance>();
			EquAsmList = new List<AssemblyInstance>();
		}
		/// <summary>
		/// Copies the three lists but shares the AssemblyInstance objects, so a later AddAssembly
		/// update to an existing component shows up in both.
		/// </summary>
		public AssemblyList(AssemblyList peer)
		{
			LabAsmList = new List<AssemblyInstance>(peer.LabAsmList);
			MatAsmList = new List<AssemblyInstance>(peer.MatAsmList);
			EquAsmList = new List<AssemblyInstance>(peer.EquAsmList);
		}

		/// <summary>
		/// Replaces the lists with new empty ones, so a list reference obtained earlier from
		/// LabAsmList or EquAsmList keeps its old entries.
		/// </summary>
		public void StripNonMaterials()
		{
			LabAsmList = new List<AssemblyInstance>();
			EquAsmList = new List<AssemblyInstance>();
		}
		public void StripMaterials()
		{
			MatAsmList = new List<AssemblyInstance>();
		}


		public List<AssemblyInstance> LabAsmList { get; private set; }
		public List<AssemblyInstance> MatAsmList { get; private set; }
		public List<AssemblyInstance> EquAsmList { get; private set; }

		public int LaborAssemblyCount				{	get { return LabAsmList.Count; }	}
		public int MaterialAssemblyCount		{	get { return MatAsmList.Count; }	}
		public int EquipmentAssemblyCount		{	get { return EquAsmList.Count; }	}

		public void AddLaborAssembly(AssemblyContents asm)
		{
			AddAssembly(asm, LabAsmList);
		}
		public void AddMaterialAssembly(AssemblyContents asm)
		{
			AddAssembly(asm, MatAsmList);
		}
		public void AddEquipmentAssembly(AssemblyContents asm)
		{
			AddAssembly(asm, EquAsmList);
		}

		/// <summary>
		/// Matches by component code; for example adding component X with yield 2 when X holds
		/// yield 1 sets the yield to 2 and directYieldDiffers to true, and that flag stays true
		/// even if a later add restores 1.
		/// </summary>
		private static void AddAssembly(AssemblyContents asm, List<AssemblyInstance> asmList)
		{
			foreach ( AssemblyInstance ai in asmList)
			{
				if ( asm.component == ai.contents.component )
				{
					// same component code, change other fields to last added value
					if ( asm.directYield != ai.contents.directYield )
					{
						ai.contents.directYield = asm.directYield;
						ai.directYieldDiffers = true;
					}
					if ( asm.supportingEvent != ai.contents.supportingEvent)
					{
						ai.contents.supportingEvent = asm.supportingEvent;
						ai.supportingEventDiffers = true;
					}
					return;
				}
			}

			AssemblyInstance nai = new AssemblyInstance();
			nai.contents = asm;
			nai.directYieldDiffers = false;
			nai.supportingEventDiffers = false;
			asmList.Add(nai);
		}

		public bool ContainsLaborComponent(string compCode)
		{
			foreach(AssemblyInstance ai in LabAsmList)
			{
				if ( ai.contents.component == compCode)
					return true;
			}
			return false;
		}

		public bool ContainsMaterialComponent(string compCode)
		{
			foreach(AssemblyInstance ai in MatAsmList)
			{
				if ( ai.contents.component == compCode)
					return true;
			}
			return false;
		}
		public bool ContainsEquipmentComponent(string compCode)
		{
			foreach(AssemblyInstance ai in EquAsmList)
			{
				if ( ai.contents.component == compCode)
					return true;
			}
			return false;
		}

		public bool ContainsLaborSupportingEvent(string sptCode)
		{
			foreach(AssemblyInstance ai in LabAsmList)
			{
				if ( ai.contents.supportingEvent == sptCode)
					return true;
			}
			return false;
		}
		public bool ContainsMaterialSupportingEvent(string sptCode)
		{
			foreach(AssemblyInstance ai in MatAsmList)
			{
				if ( ai.contents.supportingEvent == sptCode)
					return true;
			}
			return false;
		}
		public bool ContainsEquipmentSupportingEvent(string sptCode)
		{
			foreach(AssemblyInstance ai in EquAsmList)
			{
				if ( ai.contents.supportingEvent == sptCode)
					return true;
			}
			return false;
		}

		public bool IsEqual(AssemblyList peer)
		{
			bool rslt = IsTypeListEqual(this.LabAsmList, peer.LabAsmList)			&&
							IsTypeListEqual(this.MatAsmList, peer.MatAsmList)			&&
							IsTypeListEqual(this.EquAsmList, peer.EquAsmList);
			return rslt;
		}
		/// <summary>
		/// Counts must match first; then each entry of this list must find a peer entry with the
		/// same component and equal contents.
		/// </summary>
		private static bool IsTypeListEqual(List<AssemblyInstance> thisList, List<AssemblyInstance> peerList)
		{
			int thisCount = thisList.Count;
			int peerCount = peerList.Count;
			if ( thisCount != peerCount )
				return false;

			// See if same number of assemblies of each component type

			switch ( thisCount)
			{
				case 0:
					return true;
					
				case 1:
					// only one assembly, so skip dictionary table
					if ( ! thisList[0].contents.IsEqual(peerList[0].contents) )
						return false;
					break;

				default:
					// Indexes peer entries by component, with a null component held aside because
					// dictionary keys cannot be null; a component repeated in the peer list makes
					// Add throw.
					Dictionary<string, AssemblyInstance> peerDict = new Dictionary<string, AssemblyInstance>();
					AssemblyInstance peerNull = null;
					foreach ( AssemblyInstance pa in peerList)
					{
						if ( pa.contents.component == null )
						{
							peerNull = pa;
							continue;
						}
						peerDict.Add(pa.contents.component, pa);
					}
					foreach ( AssemblyInstance ta in thisList)
					{
						AssemblyInstance pm;
						if ( ta.contents.component == null )
							pm = peerNull;
						else
							peerDict.TryGetValue(ta.contents.component, out pm);
						// A missing or differing match fails; since matching goes by component,
						// order does not matter, so lists holding A then B and B then A compare
						// equal.
						if ( pm == null || ! ta.contents.IsEqual(pm.contents) )
							return false;
					}
					break;
			}
			return true;
		}
	}
}

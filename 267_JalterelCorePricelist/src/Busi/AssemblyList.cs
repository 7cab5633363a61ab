using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Busi
{
	public class AssemblyInstance
	{
		public AssemblyContents contents;
		public bool directYieldDiffers, supportingEventDiffers;
	}

	/// <summary>
	/// Represent LAB, MAT, and EQU assemblies together in one object.
	/// </summary>
	public class AssemblyList
	{

		#region Constructors

		public AssemblyList()
		{
			LabAsmList = new List<AssemblyInstance>();
			MatAsmList = new List<AssemblyInstance>();
			EquAsmList = new List<AssemblyInstance>();
		}
		/// <summary>
		/// Copy constructor creates an exact replica.
		/// </summary>
		public AssemblyList(AssemblyList peer) 
		{
			// The new lists hold the same AssemblyInstance objects, so changing an instance's
			// contents shows in both copies. Only list membership is separate.
			LabAsmList = new List<AssemblyInstance>(peer.LabAsmList);
			MatAsmList = new List<AssemblyInstance>(peer.MatAsmList);
			EquAsmList = new List<AssemblyInstance>(peer.EquAsmList);
		}

		#endregion Constructors

		public void StripNonMaterials()
		{
			// New lists replace the old ones instead of being cleared, so a copy that shares an
			// old list is not affected.
			LabAsmList = new List<AssemblyInstance>();
			EquAsmList = new List<AssemblyInstance>();
		}

		public void StripMaterials()
		{
			MatAsmList = new List<AssemblyInstance>();
		}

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
		/// Add an assembly sorted and unique on assembly component.
		/// </summary>
		/// <param name="asm">New assembly to add (or not, if already present)</param>
		/// <param name="asmList">Internally decided list.</param>
		static void AddAssembly(AssemblyContents asm, List<AssemblyInstance> asmList)
		{
			AssemblyInstance asi;
			// Assemblies are matched on component. A match takes the newer yield and supporting
			// event and flags the change instead of adding a duplicate. The list is kept in
			// insertion order, not sorted.
			foreach (var iasmi in asmList)
				if (asm.component == iasmi.contents.component)
				{
					if (asm.directYield != iasmi.contents.directYield)
					{
						iasmi.contents.directYield = asm.directYield;
						iasmi.directYieldDiffers = true;
					}
					if (asm.supportingEvent != iasmi.contents.supportingEvent)
					{
						iasmi.contents.supportingEvent = asm.supportingEvent;
						iasmi.supportingEventDiffers = true;
					}
					return;
				}
			asi = new AssemblyInstance();
			asi.contents = asm;
			asi.directYieldDiffers = false;
			asi.supportingEventDiffers = false;
			asmList.Add(asi);
		}

		#region Properties
		
		/// <summary>
		/// Provide a list of Lab assemblies to the caller.
		/// </summary>
		/// <remarks>
		/// Do not directly manipulate this list -- use functions provided instead.  Those other functions
		/// preserve the copy contructor semantics, which allows LineItems to be strong/weak for an Estimate.
		/// If you ignore this advice and directly manipulate the list, your LineItems will go weak instead
		/// of strong.
		/// </remarks>
		public List<AssemblyInstance> LabAsmList { get; private set; }

		/// <summary>
		/// Provide a list of Mat assemblies to the caller.
		/// </summary>
		/// <remarks>
		/// Do not directly manipulate this list -- use functions provided instead.  Those other functions
		/// preserve the copy contructor semantics, which allows LineItems to be strong/weak for an Estimate.
		/// If you ignore this advice and directly manipulate the list, your LineItems will go weak instead
		/// of strong.
		/// </remarks>
		public List<AssemblyInstance> MatAsmList { get; private set; }
		
		/// <summary>
		/// Provide a list of Equ assemblies to the caller.
		/// </summary>
		/// <remarks>
		/// Do not directly manipulate this list -- use functions provided instead.  Those other functions
		/// preserve the copy contructor semantics, which allows LineItems to be strong/weak for an Estimate.
		/// If you ignore this advice and directly manipulate the list, your LineItems will go weak instead
		/// of strong.
		/// </remarks>
		public List<AssemblyInstance> EquAsmList { get; private set; }

		#endregion Properties
	}
}

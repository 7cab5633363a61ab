/*
 * Each method checks whether a COM ProgID is registered on this machine by calling
 * Type.GetTypeFromProgID, which returns null when it is not; no object is created.
 */
using System;

using Microsoft.Win32;

namespace Core.Data
{
	public class DoesAppExist{
		public static bool MSProject(){
			Type oMSProject;
			oMSProject=Type.GetTypeFromProgID("MSProject.Application");
			return (oMSProject != null);
		}

		public static bool QuickBooks(){
			Type oQuickBooks;
			oQuickBooks=Type.GetTypeFromProgID("QBXMLRP.RequestProcessor.1");
			return (oQuickBooks != null);
		}

		public static bool DWG2ImageX(){
			Type oDWG2ImageX;
			oDWG2ImageX=Type.GetTypeFromProgID("DWG2ImageX.Converter");
			return (oDWG2ImageX != null);
		}
   }
}

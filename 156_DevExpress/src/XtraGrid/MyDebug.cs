/*
 * Debug helper that sends numbered messages to the attached debugger through the Windows
 * OutputDebugString call and times operations in milliseconds. The counter is static, so numbering
 * runs across all instances.
 */
using System;
using System.Runtime.InteropServices;

namespace DevExpress.XtraGrid {
	public class MyDebug {
		internal class AQ {
			public virtual void InitializeCommunication() { }
			public virtual void EnableProfiling(bool enable) { }
		};
		int ticks;
		[DllImport("Kernel32.dll", EntryPoint="OutputDebugString")]
		public static extern void OutputDebugString(string lpOutputString);	
		static AQ manager;
		static int count;
		static MyDebug() {
			manager = new AQ();
			count = 0;
			manager.InitializeCommunication();
		}
		public void EnableProfiler() { manager.EnableProfiling(true); }
		public void DisableProfiler() { manager.EnableProfiling(false); }
		public void StartProfile() {
			ticks = Environment.TickCount;
		}
		public void EndProfile(string title) {
			// Ticks is overwritten with the elapsed time, so each EndProfile needs a new
			// StartProfile; a start at 1000 and an end at 1250 writes "time: 250".
			ticks = Environment.TickCount - ticks;
			WriteString("OP '" + title + "', time: " + ticks.ToString());
		}
		public void Write(string str) { OutputDebugString(count.ToString() + "." + str); count++; }
		public void WriteString(string str) { Write(str + "\r\n"); }
		public string GetEnumString(object obj) {
			return obj.GetType().GetMembers()[1 + Convert.ToInt32(obj.ToString())].Name;
		}
	}
}

// Stand-in, written for this project: the mask settings (MaskData) and the mask engine that
// MaskBox drives (MaskCharsManager), written from how MaskBox and the editors call them. Not the
// vendor's code.
//
// EditMask grammar, as the project's masks use it ("00000-9999", ">L0L 0L0"):
//   0 digit   9 digit or space   # digit, sign or space   L letter   ? letter or space
//   A letter or digit   a letter, digit or space   & any character   C any character or space
//   > following positions upper case   < following positions lower case   | case unchanged
//   \x the literal x   anything else is a literal.
using System;
using System.Text;

namespace DevExpress.XtraEditors.Controls {
	public class MaskData : ICloneable {
		string editMask = string.Empty;
		string blank = "_";
		MaskType maskType = MaskType.None;
		bool beepOnError, ignoreMaskBlank, saveLiteral = true;

		public event ChangeEventHandler AfterChange;

		public MaskData() { }

		public string EditMask {
			get { return editMask; }
			set { if(value == null) value = string.Empty; if(editMask == value) return; editMask = value; OnChanged("EditMask"); }
		}
		public string Blank {
			get { return blank; }
			set { if(value == null) value = string.Empty; if(blank == value) return; blank = value; OnChanged("Blank"); }
		}
		public MaskType MaskType {
			get { return maskType; }
			set { if(maskType == value) return; maskType = value; OnChanged("MaskType"); }
		}
		public bool BeepOnError {
			get { return beepOnError; }
			set { if(beepOnError == value) return; beepOnError = value; OnChanged("BeepOnError"); }
		}
		public bool IgnoreMaskBlank {
			get { return ignoreMaskBlank; }
			set { if(ignoreMaskBlank == value) return; ignoreMaskBlank = value; OnChanged("IgnoreMaskBlank"); }
		}
		public bool SaveLiteral {
			get { return saveLiteral; }
			set { if(saveLiteral == value) return; saveLiteral = value; OnChanged("SaveLiteral"); }
		}

		protected virtual void OnChanged(string name) {
			if(AfterChange != null) AfterChange(this, new ChangeEventArgs(name));
		}

		public bool Compare(MaskData data) {
			if(data == null) return false;
			return EditMask == data.EditMask && Blank == data.Blank && MaskType == data.MaskType &&
				BeepOnError == data.BeepOnError && IgnoreMaskBlank == data.IgnoreMaskBlank && SaveLiteral == data.SaveLiteral;
		}

		public void Assign(MaskData data) {
			if(data == null) return;
			EditMask = data.EditMask;
			Blank = data.Blank;
			MaskType = data.MaskType;
			BeepOnError = data.BeepOnError;
			IgnoreMaskBlank = data.IgnoreMaskBlank;
			SaveLiteral = data.SaveLiteral;
		}

		object ICloneable.Clone() {
			MaskData res = new MaskData();
			res.Assign(this);
			return res;
		}
	}

	// The positions of the current EditMask: LiteralChar for fixed characters, MatchedChar for
	// input positions. Optional positions accept a blank and do not fail validation.
	class MaskCharsManager : MaskCharCollection {
		MaskData maskData = new MaskData();
		string builtFor;

		public MaskCharsManager() {
			maskData.AfterChange += new ChangeEventHandler(OnMaskDataChanged);
		}

		public MaskData MaskData {
			get { return maskData; }
			set {
				if(value == null) value = new MaskData();
				maskData.AfterChange -= new ChangeEventHandler(OnMaskDataChanged);
				maskData = value;
				maskData.AfterChange += new ChangeEventHandler(OnMaskDataChanged);
				Build();
			}
		}

		void OnMaskDataChanged(object sender, ChangeEventArgs e) {
			if(e.NameEquals("EditMask", "MaskType")) Build();
		}

		void CheckBuilt() {
			if(builtFor != maskData.EditMask) Build();
		}

		void Build() {
			base.Clear();
			builtFor = maskData.EditMask;
			if(maskData.MaskType == MaskType.None) return;
			string mask = maskData.EditMask;
			MaskDirectives directives = MaskDirectives.None;
			for(int i = 0; i < mask.Length; i++) {
				char c = mask[i];
				switch(c) {
					case '>': directives = MaskDirectives.ToUpper; continue;
					case '<': directives = MaskDirectives.ToLower; continue;
					case '|': directives = MaskDirectives.None; continue;
					case '\\':
						if(i + 1 < mask.Length) { Add(new LiteralChar("\\" + mask[i + 1], this)); i++; }
						continue;
				}
				string pattern = PatternOf(c);
				if(pattern == null) Add(new LiteralChar(c.ToString(), this));
				else Add(new MatchedChar(pattern, directives, this));
			}
		}

		// The regular expression one position must match; null for a literal.
		static string PatternOf(char c) {
			switch(c) {
				case '0': return "^[0-9]$";
				case '9': return "^[0-9 ]$";
				case '#': return "^[0-9 +-]$";
				case 'L': return "^[a-zA-Z]$";
				case '?': return "^[a-zA-Z ]$";
				case 'A': return "^[a-zA-Z0-9]$";
				case 'a': return "^[a-zA-Z0-9 ]$";
				case '&': return "^\\S$";
				case 'C': return "^.$";
			}
			return null;
		}

		static bool IsOptional(MaskedChar ch) { return ch is MatchedChar && ch.IsMatch(" "); }

		public new MaskedChar this[int index] { get { CheckBuilt(); return base[index]; } }

		// The shown text: literals, typed characters and the blank for empty positions.
		public string Text {
			get {
				CheckBuilt();
				StringBuilder sb = new StringBuilder();
				foreach(MaskedChar ch in this) sb.Append(ch.EditValue);
				return sb.ToString();
			}
		}

		// The text without unfilled positions; literals only when withLiterals is set.
		public string GetSmartText(bool withLiterals) {
			CheckBuilt();
			StringBuilder sb = new StringBuilder();
			foreach(MaskedChar ch in this) {
				if(ch is LiteralChar) { if(withLiterals) sb.Append(ch.EditValue); continue; }
				if(!ch.IsEmpty) sb.Append(ch.EditValue);
			}
			return sb.ToString();
		}

		// The value passed on as the edit value; it keeps the literals when MaskData.SaveLiteral is set.
		public string SaveLiteralText { get { return GetSmartText(maskData.SaveLiteral); } }

		public void Reset() {
			CheckBuilt();
			foreach(MaskedChar ch in this) if(!(ch is LiteralChar)) ch.SetValue(string.Empty);
		}

		// Fills the input positions from a value; the value may hold the literals or leave them out.
		public void SetItems(string text) { SetItems(text, false); }

		// isText: the text is the shown text, so each character stands at its own position.
		public void SetItems(string text, bool isText) {
			CheckBuilt();
			if(text == null) text = string.Empty;
			if(isText) {
				for(int i = 0; i < Count; i++) {
					MaskedChar ch = this[i];
					if(ch is LiteralChar) continue;
					string s = i < text.Length ? text[i].ToString() : string.Empty;
					if(s == maskData.Blank || !ch.SetValue(s)) ch.SetValue(string.Empty);
				}
				return;
			}
			Reset();
			SetItems(text, 0);
		}

		// Puts the characters of text into the input positions from index on; a character equal to
		// the literal at the current position is taken as that literal.
		public void SetItems(string text, int index) {
			CheckBuilt();
			if(text == null) return;
			int pos = index;
			foreach(char c in text) {
				while(pos < Count && this[pos] is LiteralChar && this[pos].EditValue != c.ToString()) pos++;
				if(pos >= Count) break;
				if(this[pos] is LiteralChar) { pos++; continue; }
				if(this[pos].SetValue(c.ToString())) pos++;
			}
		}

		public void SetItemsValue(string value, int index, int count) {
			CheckBuilt();
			for(int i = index; i < index + count && i < Count; i++) {
				MaskedChar ch = this[i];
				if(ch != null && !(ch is LiteralChar)) ch.SetValue(value);
			}
		}

		// The first input position that is not filled as the mask requires, or -1.
		public int GetMatchedIndex() {
			CheckBuilt();
			for(int i = 0; i < Count; i++) {
				MaskedChar ch = this[i];
				if(ch is LiteralChar) continue;
				if(ch.IsEmpty ? !IsOptional(ch) : !ch.IsValueMatch) return i;
			}
			return -1;
		}
	}
}

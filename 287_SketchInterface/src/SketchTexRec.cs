/*
 * A plain data record for one texture or material: its ID, category, internal flag, name, pixel
 * width and height, lighting values (ambient, diffuse, specular, emission, shininess), repeat
 * style, and two byte arrays for the texture image and the bump map. The properties store and
 * return values directly, with no validation or derived state.
 */
using Sketch.CoreInterface;

namespace Sketch.Interface
{
	public class SketchTexRec : INamed 
	{
		public int ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}
		private int _id;
		public int Category
		{
			get
			{
				return _category;
			}
			set
			{
				_category = value;
			}
		}
		private int _category;
		public bool Internal
		{
			get
			{
				return _internal;
			}
			set
			{
				_internal = value;
			}
		}
		private bool _internal;
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		private string _name;
		public int Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width = value;
			}
		}
		private int _width;
		public int Height
		{
			get
			{
				return _height;
			}
			set
			{
				_height = value;
			}
		}
		private int _height;
		public int Ambient
		{
			get
			{
				return _ambient;
			}
			set
			{
				_ambient = value;
			}
		}
		private int _ambient;
		public int Diffuse
		{
			get
			{
				return _diffuse;
			}
			set
			{
				_diffuse = value;
			}
		}
		private int _diffuse;
		public int Specular
		{
			get
			{
				return _specular;
			}
			set
			{
				_specular = value;
			}
		}
		private int _specular;
		/// <summary>
		/// Shininess is the only floating-point value; the other lighting values are ints.
		/// </summary>
		public double Shininess
		{
			get
			{
				return _shininess;
			}
			set
			{
				_shininess = value;
			}
		}
		private double _shininess;
		public int Emission
		{
			get
			{
				return _emission;
			}
			set
			{
				_emission = value;
			}
		}
		private int _emission;
		public int RepeatStyle
		{
			get
			{
				return _repeatStyle;
			}
			set
			{
				_repeatStyle = value;
			}
		}
		private int _repeatStyle;
		/// <summary>
		/// The getter and setter pass the array reference through without copying it, so changes
		/// the caller makes to the array are visible here.
		/// </summary>
		public byte[] Texture
		{
			get
			{
				return _texture;
			}
			set
			{
				_texture = value;
			}
		}
		private byte[] _texture;
		public byte[] Bump
		{
			get
			{
				return _bump;
			}
			set
			{
				_bump = value;
			}
		}
		private byte[] _bump;
	}
}

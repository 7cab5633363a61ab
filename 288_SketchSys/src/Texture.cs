using System;
using Sketch.Interface;

namespace Sketch.Sys
{
   public class Texture
   {
      #region Fields

      private readonly IHost _iHost;
      private Int32 _id, _width, _height;

      #endregion Fields

      #region Constructors
      /// <summary>
      /// An id of 0 means no texture, and Set ignores it.
      /// </summary>
      public Texture(Int32 id, IHost iHost)
      {
         _iHost = iHost;
         _id = 0;
         _width = 0;
         _height = 0;
         Set(id);
      }

      public Texture(IHost iHost)
      {
         _iHost = iHost;
         _id = 0;
         _width = 0;
         _height = 0;
      }
      #endregion Constructors

      #region Methods

      public Int32 GetID()
      {
         return _id;
      }

      /// <summary>
      /// Width and height come from the SketchTexture loaded for this id. The stored id is the one
      /// that object reports.
      /// </summary>
      public void Set(Int32 id)
      {
         if (id == 0)
            return;
         SketchTexture t2 = new SketchTexture(id, _iHost, null);
         _id = t2.ID;
         _width = t2.Width;
         _height = t2.Height;
      }

      public Boolean CalculateCoords(TessInfo pts, PointD origin, PointD right, PointD texUp, GeomD texCoords)
      {
         // Returns false without a texture or points, leaving texCoords untouched.
         if (pts == null || pts.PointCount == 0 || _id == 0)
            return false;
         // Calculate the end points of the texture right and up vectors based
         // on width and height. 
         PointD up = texUp * _height;
         PointD end = origin + up;
         LineSeg vLine = new LineSeg(origin, end); // Used only for the snapping code
         end = origin + (right * _width);
         LineSeg hLine = new LineSeg(origin, end); // Used only for the snapping code
         texCoords.Clear();
         // One texture coordinate per tessellated vertex, in the same order, with u from the
         // horizontal edge and v from the vertical one.
         for (Int32 i = 0; i < pts.PointCount; i++)
         {
            end = pts.GetPoint(i);
            PointD ptTex = new PointD(hLine.SnapT(end), vLine.SnapT(end), 0); 
            texCoords.AddPoint(ptTex);
         }
         return true;
      }

      public Boolean CalculateCoords(TessInfo pts, PointD origin, PointD texUp, GeomD texCoords)
      {
         if (pts.PointCount == 0 || _id == 0)
            return false;
         PointD up = texUp.Normalize();
         PointD normal = pts.GetNormal(0);
         // right = up × normal. Normal (0,0,1) and up (0,1,0) give right (1,0,0).
         PointD right = -PointD.CrossProduct(normal, up); 
         // Calculate the end points of the texture right and up vectors based
         // on width and height. 
         PointD end = origin + (up * _height);
         LineSeg vLine = new LineSeg(origin, end); // Used only for the snapping code
         end = origin + (right * _width);
         LineSeg hLine = new LineSeg(origin, end); // Used only for the snapping code
         texCoords.Clear();
         for (Int32 i = 0; i < pts.PointCount; i++)
         {
            end = pts.GetPoint(i);
            PointD ptTex = new PointD(hLine.SnapT(end), vLine.SnapT(end), 0);
            texCoords.AddPoint(ptTex);
         }
         return true;
      }
      public Double GetWidth()
      {
         return _width;
      }

      public Double GetHeight()
      {
         return _height;
      }
      #endregion Methods
   }
}

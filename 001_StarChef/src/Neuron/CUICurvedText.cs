/*
 * Bends the glyphs of a UI Text around a circle. After the base class builds the flat text mesh,
 * each vertex's x offset becomes an angle along a circle of the given radius, and its y offset
 * becomes a distance outward from that circle. The result is then moved down by the radius. Update
 * keeps the rect size equal to the stored size.
 */
namespace Neuron
{
	using System;
	using System.Collections.Generic;
	using UnityEngine.UI;
	using UnityEngine;
	
	[ExecuteInEditMode()]
	public class CUICurvedText : Text
	{
		#region Fields
		private float _radius;
		private float _circumference;
		private int _textDepth;
		private Color _depthColor;
		private Vector2 _depthMultiplier;
		private Vector2 _size;
		private Vector3 _textShift;
		#endregion
		
		#region Constructors
		protected CUICurvedText()
		{
			_radius = 100f;
		}
		#endregion
		
		public float radius
		{
			get { return _radius; }
			
			set { _radius = value; }
		}
		
		public float wrapAngle
		{
			get { return 360f; }
		}
		
		private float circumference
		{
			get
			{
				_circumference = 2*Mathf.PI*_radius;
				return _circumference;
			}
		}
		
		public Vector3 textShift
		{
			get
			{
				return _textShift;
			}
			set
			{
				_textShift = value;
			}
		}
		
		public Vector2 size
		{
			get { return _size; }
			
			set { _size = value; }
		}
		
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			if(!this.IsActive())
			{
				return;
			}
			
			if(this.font == null)
			{
				return;
			}
			
			
			if(vh != null)
			{
				base.OnPopulateMesh(vh);
				
				try
				{
					// Radii under 1 in magnitude are replaced, and stored, by a very large radius
					// that leaves the text nearly flat.
					if(Mathf.Abs(_radius) < 1f)
					{
						_radius = 100000f;
					}
					
					List<UIVertex> sourceVertices = new List<UIVertex>();
					List<UIVertex> processedVertices = new List<UIVertex>();
					
					processedVertices.Capacity = sourceVertices.Count;
					
					vh.GetUIVertexStream(sourceVertices);
					
					float unitIncrement = circumference;
					// The shift is added to a copy of the radius, so the stored radius stays fixed
					// over rebuilds.
					float shiftedRadius = _radius + _textShift.y;
					
					for(int i = 0; i < sourceVertices.Count; i++)
					{
						UIVertex vertex = sourceVertices[i];
						
						float unit = 0;
						
						if(unitIncrement != 0)
						{
							// One circumference of x maps to a full turn. Example: radius 100
							// gives a circumference of about 628.3, so x 157.08 gives unit 0.25, a
							// -90° turn of up. A vertex at y 0 therefore lands at (100, 0) and,
							// after the shift down, at (100, -100), while x 0 ends up at the
							// origin.
							unit = vertex.position.x / unitIncrement;
						}
						
						
						Vector3 pos = Quaternion.Euler(0, 0, -unit * 360) * Vector3.up;
						
						vertex.position = pos * (shiftedRadius) + pos * vertex.position.y;
						
						vertex.position += Vector3.down * shiftedRadius;
						
						vertex.position.x += _textShift.x;
						
						processedVertices.Add(vertex);
					}
					
					// The flat triangles of the base pass are cleared, so only the curved ones are
					// drawn.
					vh.Clear();
					vh.AddUIVertexTriangleStream(processedVertices);
				}
				catch(Exception)
				{
					
				}
			}
		}
		
		private void Update()
		{
			// Runs every frame and overrides any other size set on the RectTransform with size.
			rectTransform.sizeDelta = new Vector2(_size.x, _size.y);
		}
	}
}

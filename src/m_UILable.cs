/*
 * An NGUI UILabel subclass that rebuilds glyph geometry in OnFill. For Outline and Outline8
 * effects it replaces the usual outline with rings of shadow copies. Rings sit one unit apart out
 * to effectDistance.x, with copies spaced evenly around each ring. Other effects get a single
 * shadow offset by effectDistance. Packed-font shaders skip effects entirely.
 */
using System;
	 using UnityEngine;
	
	#pragma warning disable 1591
	[AddComponentMenu("NGUI/UI/m_UILable")]
	public class m_UILable : UILabel
	{
		private bool isValid
		{
			get
			{
				// Without a bitmap or dynamic font, OnFill adds no geometry.
				return bitmapFont != null || trueTypeFont != null;
			}
		}
		 
		public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
        {
            if (!isValid) return;

            // offset marks where this label's glyph vertices begin. It moves forward as shadow
            // copies are appended.
            int offset = verts.size;
            Color col = color;
            col.a = finalAlpha;

            // Premultiplied-alpha fonts need the tint premultiplied too.
            if (bitmapFont != null && bitmapFont.premultipliedAlphaShader) col = NGUITools.ApplyPMA(col);

            string text = processedText;
            int start = verts.size;

            UpdateNGUIText();

            NGUIText.tint = col;
            NGUIText.Print(text, verts, uvs, cols);
            NGUIText.bitmapFont = null;
            NGUIText.dynamicFont = null;

            Vector2 effectOffset = ApplyOffset(verts, start);

            // Packed font shaders return before any shadow or outline is added.
            if (bitmapFont != null && bitmapFont.packedFontShader)
                return;

            if (effectStyle != Effect.None)
            {
                int end = verts.size;

                effectOffset.x = effectDistance.x;
                effectOffset.y = effectDistance.y;

                if (effectStyle == Effect.Outline || effectStyle == Effect.Outline8)
                {
                    float maxr = 1.4142f;
                    float cd = 1f;//圆之间相隔距离
                    float x = effectOffset.x;
                    // max is the angle step in radians, shared by every ring. Example:
                    // effectDistance.x 2 gives a 0.7071 step, floor(6.2832 / 0.7071) = 8 copies
                    // per ring, and rings at radius 1 and 2, so 16 copies. Below 1 no ring is
                    // drawn. The y distance is unused here.
                    float max = maxr / x;

                    for (float i = cd; i <= x; i += cd)
                    {
                        int itl = (int)Math.Floor(Math.PI * 2 / max);
                        for (float j = 0; j < itl; j++)
                        {
                            float sita = max * j;
                            float sx = i * (float)Math.Cos(sita);
                            float sy = i * (float)Math.Sin(sita);

                            ApplyShadow(verts, uvs, cols, offset, end, sx, sy);
                            // Moving the range to the block ApplyShadow just appended lets each
                            // pass shift a fresh copy of the glyphs.
                            offset = end;
                            end = verts.size;
                        }
                    }

                }
                else
                {
                    ApplyShadow(verts, uvs, cols, offset, end,  effectOffset.x, -effectOffset.y);
                }
            }

            // The callback receives offset, which after an outline points at the last appended
            // block.
            if (onPostFill != null) onPostFill(this, offset, verts, uvs, cols);
        }


    }

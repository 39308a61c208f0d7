/*
 * Holds an HSB colour with every component in 0..1, the hue stored as a fraction of a full turn.
 * It converts to and from Unity's Color and blends two values, moving the hue the short way round
 * the circle.
 */
using UnityEngine;

[System.Serializable]

public struct  HSBColor
{
	
	public float h,s,b,a;
	
	public HSBColor(float h, float s, float b, float a)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}
	
	public HSBColor(float h, float s, float b)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = 1f;
	}
	
	public HSBColor(Color col)
	{
		HSBColor temp = FromColor(col);
		h=temp.h;
		s=temp.s;
		b=temp.b;
		a=temp.a;
	}

	public static HSBColor FromColor(Color color)
	{
		HSBColor ret = new HSBColor(0f,0f,0f,color.a);
		
		float r = color.r;
		float g = color.g;
		float b = color.b;
		
		float max = Mathf.Max(r, Mathf.Max(g,b));
		
		// Black keeps hue and saturation at 0 and carries only the alpha.
		if (max <= 0)
		{
			return ret;
		}
		
		float min = Mathf.Min(r, Mathf.Min(g,b));
		float dif = max - min;
		
		if (max > min)
		{
			// Each branch measures hue from the sector of the largest channel. For example, cyan
			// (0,1,1) takes the green branch: (1-0)/1*60+120 = 180°, stored as 0.5.
			if (g == max)
			{
				ret.h = (b - r) / dif * 60f + 120f;
			}
			else if (b == max)
			{
				ret.h = (r - g) / dif * 60f + 240f;
			}
			else if (b > g)
			{
				ret.h = (g - b) / dif * 60f + 360f;
			}
			else
			{
				ret.h = (g - b) / dif * 60f;
			}
			if (ret.h < 0)
			{
				ret.h = ret.h + 360f;
			}
		}
		else
		{
			ret.h = 0;
		}
		
		// Converts degrees to 0..1. A grey input (max == min) ends with h = 0 and s = 0.
		ret.h *=  (1f/360);
		
		ret.s = (dif / max);
		
		ret.b = max;
		return ret;
	}

	public static Color ToColor(HSBColor hsbColor)
	{


		float r = hsbColor.b;
		float g = hsbColor.b;
		float b = hsbColor.b;
		
		if (hsbColor.s != 0)
		{
			float max = hsbColor.b;
			float dif = hsbColor.b * hsbColor.s;
			float min = hsbColor.b - dif;
			
			float h = hsbColor.h * 360f;
			
			// Each 60° sector ramps one channel between min and max. For h = 0.5 (180°) the result
			// is r = 0, g = 1, b = 1, which is cyan again.
			if (h < 60f)
			{
				r = max;
				g = h * dif / 60f + min;
				b = min;
			}
			else if (h < 120f)
			{
				r = -(h - 120f) * dif / 60f + min;
				g = max;
				b = min;
			}
			else if (h < 180f)
			{
				r = min;
				g = max;
				b = (h - 120f) * dif / 60f + min;
			}
			else if (h < 240f)
			{
				r = min;
				g = -(h - 240f) * dif / 60f + min;
				b = max;
			}
			else if (h < 300f)
			{
				r = (h - 240f) * dif / 60f + min;
				g = min;
				b = max;
			}
			else if (h <= 360f)
			{
				r = max;
				g = min;
				b = -(h - 360f) * dif / 60 + min;
			}
			else
			{
				// A hue above one full turn yields black.
				r = 0;
				g = 0;
				b = 0;
			}
		}
		
		return new Color(Mathf.Clamp01(r),Mathf.Clamp01(g),Mathf.Clamp01(b),hsbColor.a);
	}

	public Color ToColor()
	{
		return ToColor(this);
	}

	public override string ToString()
	{
		return "H:" + h + " S:" + s + " B:" + b;
	}

	public static HSBColor Lerp(HSBColor a, HSBColor b, float t)
	{
		float h,s;
		
		//check special case were a or b is grey
		if (a.b == 0)
		{ //a is black
			h = b.h;
			s = b.s;
		}
		else if (b.b == 0)
		{ //b is black
			h = a.h;
			s = a.s;
		}
		else
		{
			if (a.s == 0)
			{ //a is grey
				h = b.h;
			}
			else if (b.s == 0)
			{ //b is grey
				h = a.h;
			}
			else
			{ //neither is grey
				
				//lerp shortest path around hue circle		
				float angle = Mathf.LerpAngle(a.h * 360f, b.h * 360f, t);
				// LerpAngle can return values outside 0..360. Hues 0.9 (324°) and 0.1 (36°) at t =
				// 0.5 cross zero and give 360°, so h = 1, the same hue as 0.
				while (angle < 0f)
				{
					angle += 360f;
				}
				while (angle > 360f)
				{
					angle -= 360f;
				}
				h = angle / 360f;
			}
			s = Mathf.Lerp(a.s, b.s,t);
		}
		
		return new HSBColor (h, s, Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
	}
}

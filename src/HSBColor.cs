/*
 * An HSB color with hue, saturation, brightness and alpha, each expressed from 0 to 1, where hue
 * is a fraction of a full turn. It converts to and from Unity Color and interpolates with hue
 * taken the short way around the circle.
 */
using UnityEngine;

[System.Serializable]
public struct HSBColor {
	public float h;
	public float s;
	public float b;
	public float a;
	
	public HSBColor(float h, float s, float b, float a){
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}
	
	public HSBColor(float h, float s, float b){
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = 1f;
	}
	
	public HSBColor(Color col){
		HSBColor temp = FromColor(col);
		h = temp.h;
		s = temp.s;
		b = temp.b;
		a = temp.a;
	}
	
	
	public static HSBColor FromColor(Color color){
		HSBColor ret = new HSBColor(0f, 0f, 0f, color.a);
		
		float r = color.r;
		float g = color.g;
		float b = color.b;
		
		float max = Mathf.Max (r, Mathf.Max(g, b));
		
		// Black, or any color with no positive channel, returns hue, saturation and brightness 0
		// with the original alpha.
		if (max <= 0){
			return ret;
		}
		
		float min = Mathf.Min (r, Mathf.Min(g, b));
		float dif = max - min;
		
		if (max > min){
			if (g == max){
				// Example: pure green (0, 1, 0) gives max 1, dif 1 and h = 0 + 120, which becomes
				// 1/3 after the scaling below, with s 1 and b 1.
				ret.h = (b - r) / dif * 60f + 120f;
			}
			else if (b == max){
				ret.h = (r - g) / dif * 60f + 240f;
			}
			else if (b > g){
				ret.h = (g - b) / dif * 60f + 360f;
			}
			else {
				ret.h = (g - b) / dif * 60f;
			}
			if (ret.h < 0){
				ret.h = ret.h + 360f;
			}
		}
		else {
			ret.h = 0;
		}
		
		// Hue is computed in degrees and then scaled to a fraction of a turn, so 180 degrees is
		// stored as 0.5.
		ret.h *= 1f/360f;
		ret.s = (dif / max) * 1f;
		ret.b = max;
		
		return ret;
	}
	
	public static Color ToColor(HSBColor hsbColor) {
		float r = hsbColor.b;
		float g = hsbColor.b;
		float b = hsbColor.b;
		// When saturation is 0 all three channels equal the brightness, which gives a gray.
		if (hsbColor.s != 0) {
			float max = hsbColor.b;
			float dif = hsbColor.b * hsbColor.s;
			float min = hsbColor.b - dif;
			
			// Each 60-degree sector fixes one channel at max and one at min and ramps the third.
			// Example: h 0.5 with s 1 and b 1 gives 180 degrees, the 180–240 branch, and (0, 1,
			// 1).
			float h = hsbColor.h * 360f;
			
			if (h < 60f) {
				r = max;
				g = h * dif / 60f + min;
				b = min;
			}
			else if (h < 120f) {
				r = -(h - 120f) * dif / 60f + min;
				g = max;
				b = min;
			}
			else if (h < 180f) {
				r = min;
				g = max;
				b = (h - 120f) * dif / 60f + min;
			}
			else if (h < 240f) {
				r = min;
				g = -(h - 240f) * dif / 60f + min;
				b = max;
			}
			else if (h < 300f) {
				r = (h - 240f) * dif / 60f + min;
				g = min;
				b = max;
			}
			else if (h <= 360f) {
				r = max;
				g = min;
				b = -(h - 360f) * dif / 60 + min;
			}
			else {
				r = 0;
				g = 0;
				b = 0;
			}
		}
		
		// Channels are clamped to [0, 1], and alpha passes through unchanged.
		return new Color(Mathf.Clamp01(r),Mathf.Clamp01(g),Mathf.Clamp01(b),hsbColor.a);
	}
	
	public Color ToColor(){
		return ToColor(this);
	}

	public override string ToString ()
	{
		return "H:" + h + " S:" + s + " B:" + b;
	}
	
	public static HSBColor Lerp(HSBColor a, HSBColor b, float t) {
		float h,s;
		
		//check special case were a or b is gray -> do not change hue
		if (a.b == 0) {
			h = b.h;
			s = b.s;
		} 
		else if (b.b == 0) {
			h = a.h;
			s = a.s;
		} 
		else {
			
			// A gray end has no meaningful hue, so the other end's hue is used while saturation
			// still interpolates.
			if (a.s == 0) {
				h = b.h;
			} else if (b.s == 0) {
				h = a.h;
			} else {
				// works around the hue flip 
				float angle = Mathf.LerpAngle(a.h*360,b.h*360,t);
				while (angle < 0f)
					angle += 360f;
				while (angle > 360f)
					angle -= 360f;
				h = angle / 360.0f;
			}
			
			s = Mathf.Lerp(a.s,b.s,t);
		}
		
		return new HSBColor(
			h,
			s,
			Mathf.Lerp(a.b,b.b,t),
			Mathf.Lerp(a.a,b.a,t));
	}
}

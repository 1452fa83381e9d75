using UnityEngine;

public class ColorBackground : PropertyAttribute {
	public enum ColorType {
		ModelDependent
	}

	public ColorType colorType;

	public ColorBackground(ColorType colorType) {
		this.colorType = colorType;
	}
}

/*
 * Turns a press on a Fire, Water or Plant button into a new player element at the pointer when the
 * energy bar can pay for it. Otherwise it plays the nullified sound.
 */
using UnityEngine;

public class ElementButton : GameBehaviour {

	void Start () {
		// No drag pointer, no cast callback and a null field check, which becomes always-true,
		// with 0.2 as the minimum pointer viewport Y.
		GetComponent<DragButton>().Init(null, null, null, 0.2f);
	}

	void OnMouseDown () {
		
		// Needs at least 5 energy, the same threshold as EnergyBar.HasEnoughEnergyForWave.
		if (EnergyBar.instance.GetEnergy() >= Constants.ELEMENT_ENERGY_COST) {
			Sounds.instance.Play(Sounds.instance.tap);

			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pos.z = 0;
			Element.Type type;
			// The element type comes from this GameObject's name, so renaming a button makes a
			// press throw.
			if (name == "Fire") {
				type = Element.Type.FIRE;
			}
			else if (name == "Water") {
				type = Element.Type.WATER;
			}
			else if (name == "Plant") {
				type = Element.Type.PLANT;
			}
			else {
				throw new UnityException();
			}
			// Passes this button along, and FlickComponent later reads it back through
			// PlayerElement.GetButton.
			PlayerElement.Create(pos, type, this, false);
			Sounds.instance.Play(Sounds.instance.tap);
			EnergyBar.instance.DecreaseEnergy(Constants.ELEMENT_ENERGY_COST);
		}
		else {
			Sounds.instance.Play(Sounds.instance.nullified);
		}
	}
}

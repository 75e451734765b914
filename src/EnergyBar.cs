using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tracks the player's casting energy, which starts full, refills at a fixed rate up to the maximum
/// and is kept within 0 to MAX_ENERGY. It eases a UI fill image toward the current fraction.
/// `instance` is set in Start and gives other scripts access to the bar.
/// </summary>
public class EnergyBar : GameBehaviour {
	public static EnergyBar instance;
	private float energy;
	[SerializeField] Image fillImage;
	/// <summary>
	/// -1 means unset: the fill image is left alone until energy first changes.
	/// </summary>
	private float target = -1;

	void Start () {
		instance = this;
		energy = Constants.MAX_ENERGY;
		target = -1;
	}
	
	void Update () {
		if (target != -1) {
			// At 60 fps the factor is about 0.42, so each frame covers roughly 42% of the
			// remaining gap.
			fillImage.fillAmount = Mathf.Lerp(fillImage.fillAmount, target, Time.deltaTime * 25);
		}
		if (energy < Constants.MAX_ENERGY) {
			IncreaseEnergy(Constants.ENERGY_RESTORED_PER_SECOND * Time.deltaTime);
		}
	}

	public void IncreaseEnergy(float energy) {
		this.energy += energy;
		if (this.energy >= Constants.MAX_ENERGY) {
			this.energy = Constants.MAX_ENERGY;
		}
		// Fraction for the fill image: 45 energy gives 0.45.
		target = this.energy / Constants.MAX_ENERGY;
	}

	public void DecreaseEnergy(float energy) {
		this.energy -= energy;
		if (this.energy <= 0) {
			this.energy = 0;
		}
		target = this.energy / Constants.MAX_ENERGY;
	}

	/// <summary>
	/// Same 5-energy threshold that ElementButton checks before spawning.
	/// </summary>
	public bool HasEnoughEnergyForWave() {
		return energy >= (Constants.ELEMENT_ENERGY_COST);
	}

	public float GetEnergy() {
		return energy;
	}
}

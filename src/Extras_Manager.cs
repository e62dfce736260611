/*
 * Tracks which cosmetic extras the player owns and has switched on: foreman, digger and refinery
 * skins, plus a company name sign. Each extra is shown by enabling one renderer of a pair and
 * updating its button label. setupExtras loads the owned and active values and should run before
 * the other methods, since they all read those fields. The unlock, activate, deactivate and
 * setCompanyName methods also write every change into currentQS.currentData, so the save data
 * mirrors these fields. Active flags are ints where 1 means on and 0 means off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Extras_Manager : MonoBehaviour {
	[HideInInspector]
	public Quarry_Save currentQS;
	[HideInInspector]
	public Settings_Manager currentSM;

	[HideInInspector]
	public bool hasDemonSkin, hasDiggerSkin, hasFactorySkin, hasNameCompany;
	[HideInInspector]
	public int demonSkinActive, diggerskinActive, factorySkinActive;
	[HideInInspector]
	public string nameCompany;
	public Renderer demonForeman;
	public Renderer defaultForeman;
	public Renderer hotRodDigger;
	public Renderer defaultDigger;
	public Renderer defaultFactory;
	public Renderer newFactory;
	public TextMesh currentCompanySign;
	public Renderer companyNameBase;
	public Text foremanButtonText;
	public Text diggerButtonText;
	public Text refineryButtonText;
	public Text nameButtonText;

	public Text getSkinsText;
	bool extrasActive;

	/// <summary>
	/// Arguments map in order to the eight fields. A skin is applied only when it is owned and its
	/// flag is exactly 1; otherwise the renderers keep their scene state. The company name goes to
	/// currentSM even when the name extra is not owned, so currentSM must be assigned first.
	/// </summary>
	public void setupExtras(bool hds, bool hdggrs, bool hfcts, bool hncmp, int dsa, int dggrsa, int fctsa, string ncmps){
		hasDemonSkin = hds;
		hasDiggerSkin = hdggrs;
		hasFactorySkin = hfcts;
		hasNameCompany = hncmp;
		demonSkinActive = dsa;
		diggerskinActive = dggrsa;
		factorySkinActive = fctsa;
		nameCompany = ncmps;

		if (hasDemonSkin && demonSkinActive == 1) {
			demonForeman.enabled = true;
			defaultForeman.enabled = false;
			foremanButtonText.text = "Tap to toggle the Foreman skin off!";
		}
		if (hasDiggerSkin && diggerskinActive == 1) {
			hotRodDigger.enabled = true;
			defaultDigger.enabled = false;
			diggerButtonText.text = "Tap to toggle the Digger skin off!";
		}
		if (hasFactorySkin && factorySkinActive == 1) {
			defaultFactory.enabled = false;
			newFactory.enabled = true;
			refineryButtonText.text = "Tap to toggle the Refinery skin off!!";
		}
		currentSM.setCompanyInputString(nameCompany);
	}

	/// <summary>
	/// extrasActive starts false, and only this method sets it, to true; nothing here resets it.
	/// </summary>
	public void activateExtras(){
		getSkinsText.text = "Get Skins!";
		extrasActive = true;
	}

	public bool getExtras(){
		return extrasActive;
	}
	/// <summary>
	/// Complements setupExtras, which sets the "off" labels for active skins; this sets the "on"
	/// labels for owned but inactive ones. If the name extra is owned, it also reapplies the stored
	/// name, which shows the sign.
	/// </summary>
	public void setColliders(){
		if (hasNameCompany) {
			setCompanyName (nameCompany);
			nameButtonText.text = "Tap to name your company!";
		}
		if (hasDemonSkin && demonSkinActive == 0) {
			foremanButtonText.text = "Tap to toggle the Foreman skin on!";
		}
		if (hasDiggerSkin && diggerskinActive == 0) {
			diggerButtonText.text = "Tap to toggle the Digger skin on!";
		}
		if (hasFactorySkin && factorySkinActive == 0) {
			refineryButtonText.text = "Tap to toggle the Refinery skin on!";
		}
	}

	/// <summary>
	/// This and the next two methods redraw from the current flag without changing it or the save
	/// data. Any value other than 1 shows the default renderer.
	/// </summary>
	public void foremanOn(){
		if (demonSkinActive == 1) {
			defaultForeman.enabled = false;
			demonForeman.enabled = true;
		} else {
			defaultForeman.enabled = true;
			demonForeman.enabled = false;
		}
	}
	public void diggerOn(){
		if (diggerskinActive == 1) {
			hotRodDigger.enabled = true;
			defaultDigger.enabled = false;
		} else {
			hotRodDigger.enabled = false;
			defaultDigger.enabled = true;
		}
	}
	public void refineryOn(){
		if (factorySkinActive == 1) {
			defaultFactory.enabled = false;
			newFactory.enabled = true;
		} else {
			defaultFactory.enabled = true;
			newFactory.enabled = false;
		}
	}

	/// <summary>
	/// Ownership is saved first. The call then goes through the toggle below, so the result depends
	/// on the current flag: a flag of 0 becomes 1 and the skin is shown.
	/// </summary>
	public void unlockDemonSkin(){
		hasDemonSkin = true;
		currentQS.currentData.hasDemonSkin = hasDemonSkin;
		activateDemonSkin ();
		foremanButtonText.text = "Tap to toggle the Foreman skin off!";
	}
	/// <summary>
	/// Works as a toggle. A flag of 0 turns the skin on and saves 1. Any other value goes through
	/// deActivateDemonSkin, which saves 0; for example, 1 becomes 0 and the default foreman is
	/// shown.
	/// </summary>
	public void activateDemonSkin(){
		if (demonSkinActive == 0) {
			demonForeman.enabled = true;
			defaultForeman.enabled = false;
			demonSkinActive = 1;
			currentQS.currentData.demonSkinActive = demonSkinActive;
			foremanButtonText.text = "Tap to toggle the Foreman skin off!";
			print ("WORKING");
		} else {
			deActivateDemonSkin ();
			foremanButtonText.text = "Tap to toggle the Foreman skin on!";
		}
	}
	public void deActivateDemonSkin(){
		demonSkinActive = 0;
		currentQS.currentData.demonSkinActive = demonSkinActive;
		demonForeman.enabled = false;
		defaultForeman.enabled = true;
	}

	public void unlockDiggerSkin(){
		hasDiggerSkin = true;
		currentQS.currentData.hasDiggerSkin = hasDiggerSkin;
		activateDiggerSkin ();
		diggerButtonText.text = "Tap to toggle the Digger skin off!";
	}
	/// <summary>
	/// Same toggle as the foreman one, applied to the digger renderers and saved flag.
	/// </summary>
	public void activateDiggerSkin(){
		if (diggerskinActive == 0) {
			hotRodDigger.enabled = true;
			defaultDigger.enabled = false;
			diggerskinActive = 1;
			currentQS.currentData.diggerskinActive = diggerskinActive;
			diggerButtonText.text = "Tap to toggle the Digger skin off!";
		} else {
			deActivateDiggerSkin ();
			diggerButtonText.text = "Tap to toggle the Digger skin on!";
		}
	}
	public void deActivateDiggerSkin(){
		diggerskinActive = 0;
		currentQS.currentData.diggerskinActive = diggerskinActive;
		hotRodDigger.enabled = false;
		defaultDigger.enabled = true;
	}

	public void unlockFactorySkin(){
		hasFactorySkin = true;
		currentQS.currentData.hasFactorySkin = hasFactorySkin;
		activateFactorySkin ();
		refineryButtonText.text = "Tap to toggle the Refinery skin off!";
	}
	/// <summary>
	/// Same toggle again, applied to the refinery renderers and saved flag.
	/// </summary>
	public void activateFactorySkin(){
		if (factorySkinActive == 0) {
			newFactory.enabled = true;
			defaultFactory.enabled = false;
			factorySkinActive = 1;
			currentQS.currentData.factorySkinActive = factorySkinActive;
			refineryButtonText.text = "Tap to toggle the Refinery skin off!";
		} else {
			deActivateFactorySkin ();
			refineryButtonText.text = "Tap to toggle the Refinery skin on!";
		}
	}
	public void deActivateFactorySkin(){
		factorySkinActive = 0;
		currentQS.currentData.factorySkinActive = factorySkinActive;
		newFactory.enabled = false;
		defaultFactory.enabled = true;
	}

	/// <summary>
	/// Does nothing unless the name extra is owned. currentCompanySign needs a Renderer on its own
	/// GameObject for the sign to be shown.
	/// </summary>
	public void setCompanyName(string toName){
		if (hasNameCompany) {
			nameCompany = toName;
			currentQS.currentData.nameCompany = nameCompany;
			currentCompanySign.text = nameCompany;
			currentCompanySign.GetComponent<Renderer>().enabled = true;
			companyNameBase.enabled = true;
		}
	}

	/// <summary>
	/// Takes the name from the save data rather than the field. hasNameCompany must be set before
	/// setCompanyName runs, or that call returns without effect.
	/// </summary>
	public void unlockCompanyName(){
		hasNameCompany = true;
		currentQS.currentData.hasNameCompany = hasNameCompany;
		nameCompany = currentQS.currentData.nameCompany;
		setCompanyName(nameCompany);
		nameButtonText.text = "Tap to name your company!";
	}
}

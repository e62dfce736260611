/*
 * Controls how one block looks: a dirt SpriteRenderer on this object plus six overlay renderers
 * (coal, copper, silver, gold, diamond, gnome). Each look method from setCoal through
 * setGnomeBlock leaves exactly one of those seven showing and hides the rest. currentType stores
 * which look resetAllBlocks should redraw. isHidden stops resetAllBlocks, changeGnomes and
 * changeAllBlocks from redrawing until resetBlock clears it. The four theme methods change the
 * sprite assets without changing which renderer is visible, so a theme and a look can be applied
 * in either order.
 */
using UnityEngine;

public class Change_Block_Events : MonoBehaviour
{
	/// <summary>
	/// Codes read by resetAllBlocks: 0 dirt, 1 coal, 2 copper, 3 silver, 4 gold, 5 gnome, 6
	/// diamond. Any other value leaves the look unchanged.
	/// </summary>
	public int currentType;
	private Animator currentAnimController;
	/// <summary>
	/// Set by setGnome and by case 5 of resetAllBlocks. Every look method except setGnomeBlock
	/// clears it. changeGnomes reads it to decide whether to turn the block into diamond.
	/// </summary>
	private bool isGnome;
	public Sprite baseDirtBlock, baseGnomeBlock;
	public SpriteRenderer coal, copper, silver, gold, diamond, gnome;
	/// <summary>
	/// While this is true the redraw methods do nothing, and only resetBlock sets it back to false.
	/// </summary>
	public bool isHidden;
	/// <summary>
	/// The base renderer on this object. Unlike the overlays, it is shown and hidden through
	/// enabled rather than SetActive.
	/// </summary>
	private SpriteRenderer theDirt;

	//Variety Sprites
	public Sprite moonDirt, moonCoal, moonCopper, moonSilver, moonGold, moonDiamond, moonGnome;
	public Sprite underwaterDirt, underwaterCoal, underwaterCopper, underwaterSilver, underwaterGold, underwaterDiamond, underwaterGnome;
	public Sprite dirtCoal, dirtCopper, dirtSilver, dirtGold, dirtDiamond;
	public Sprite sunDirt, sunCoal, sunCopper, sunSilver, sunGold, sunDiamond, sunGnome;

	/// <summary>
	/// theDirt stays null until this runs, so every look and theme method depends on the component
	/// having been enabled first.
	/// </summary>
	void OnEnable ()
	{
		theDirt = GetComponent<SpriteRenderer> ();
	}

	/// <summary>
	/// Changes only sprite assets on all seven renderers. Which renderer is visible stays as it
	/// was.
	/// </summary>
	public void setUnderwater ()
	{
		theDirt.sprite = underwaterDirt;
		coal.sprite = underwaterCoal;
		copper.sprite = underwaterCopper;
		silver.sprite = underwaterSilver;
		gold.sprite = underwaterGold;
		diamond.sprite = underwaterDiamond;
		gnome.sprite = underwaterGnome;
	}

	public void setMoon ()
	{
		theDirt.sprite = moonDirt;
		coal.sprite = moonCoal;
		copper.sprite = moonCopper;
		silver.sprite = moonSilver;
		gold.sprite = moonGold;
		diamond.sprite = moonDiamond;
		gnome.sprite = moonGnome;
	}

	public void setDirtDimension ()
	{
		// The dirt dimension reuses the base dirt and gnome sprites instead of themed ones.
		theDirt.sprite = baseDirtBlock;
		coal.sprite = dirtCoal;
		copper.sprite = dirtCopper;
		silver.sprite = dirtSilver;
		gold.sprite = dirtGold;
		diamond.sprite = dirtDiamond;
		gnome.sprite = baseGnomeBlock;
	}

	public void setSun ()
	{
		theDirt.sprite = sunDirt;
		coal.sprite = sunCoal;
		copper.sprite = sunCopper;
		silver.sprite = sunSilver;
		gold.sprite = sunGold;
		diamond.sprite = sunDiamond;
		gnome.sprite = sunGnome;
	}

	/// <summary>
	/// Only stores the code. Nothing changes on screen until resetAllBlocks runs.
	/// </summary>
	public void setType (int type)
	{
		currentType = type;
	}

	/// <summary>
	/// Changes no visuals. Because currentType becomes 0, a later resetAllBlocks draws plain dirt,
	/// and setDirt then clears isGnome.
	/// </summary>
	public void setGnome ()
	{
		isGnome = true;
		currentType = 0;
	}

	/// <summary>
	/// Redraws the stored look. For example, currentType 3 calls setSilver, which disables the dirt
	/// and leaves only the silver overlay active.
	/// </summary>
	public void resetAllBlocks ()
	{
		if (!isHidden)
		{
			switch (currentType)
			{
			case 0:
				setDirt ();
				break;
			case 1:
				setCoal ();
				break;
			case 2:
				setCopper ();
				break;
			case 3:
				setSilver ();
				break;
			case 4:
				setGold ();
				break;
			case 5:
				setGnomeBlock ();
				// Set here because setGnomeBlock, unlike the other look methods, leaves isGnome
				// untouched.
				isGnome = true;
				break;
			case 6:
				setDiamond ();
				break;
			}
		}
	}

	/// <summary>
	/// setDiamond clears isGnome, so calling this a second time does nothing.
	/// </summary>
	public void changeGnomes ()
	{
		if (isGnome && !isHidden)
		{
			setDiamond ();
			isGnome = false;
		}
	}

	/// <summary>
	/// Uses its own numbering: 1 copper, 2 silver, 3 gold, 4 diamond. The value 0, any other value,
	/// or a hidden block leaves the look as it is.
	/// </summary>
	private void changeAllBlocks (int type)
	{
		if (!isHidden)
		{
			switch (type)
			{
			case 1:
				setCopper ();
				break;
			case 2:
				setSilver ();
				break;
			case 3:
				setGold ();
				break;
			case 4:
				setDiamond ();
				break;
			}
		}
	}

	/// <summary>
	/// Clears only the flag. The renderers stay off until resetAllBlocks or a look method draws the
	/// block again.
	/// </summary>
	public void resetBlock ()
	{
		isHidden = false;
	}

	public void hideBlock ()
	{
		isHidden = true;
		theDirt.enabled = false;
		if (coal.gameObject.activeSelf)
		{
			coal.gameObject.SetActive (false);
		}
		if (copper.gameObject.activeSelf)
		{
			copper.gameObject.SetActive (false);
		}
		if (silver.gameObject.activeSelf)
		{
			silver.gameObject.SetActive (false);
		}
		if (gold.gameObject.activeSelf)
		{
			gold.gameObject.SetActive (false);
		}
		if (diamond.gameObject.activeSelf)
		{
			diamond.gameObject.SetActive (false);
		}
		if (gnome.gameObject.activeSelf)
		{
			gnome.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Each look method activates its own overlay, deactivates the other five and disables the
	/// dirt. The activeSelf checks make SetActive run only when an object's state actually changes.
	/// </summary>
	public void setCoal ()
	{
		isGnome = false;
		theDirt.enabled = false;
		if (!coal.gameObject.activeSelf)
		{
			coal.gameObject.SetActive (true);
		}
		if (copper.gameObject.activeSelf)
		{
			copper.gameObject.SetActive (false);
		}
		if (silver.gameObject.activeSelf)
		{
			silver.gameObject.SetActive (false);
		}
		if (gold.gameObject.activeSelf)
		{
			gold.gameObject.SetActive (false);
		}
		if (diamond.gameObject.activeSelf)
		{
			diamond.gameObject.SetActive (false);
		}
		if (gnome.gameObject.activeSelf)
		{
			gnome.gameObject.SetActive (false);
		}
	}

	public void setCopper ()
	{
		isGnome = false;
		theDirt.enabled = false;
		if (coal.gameObject.activeSelf)
		{
			coal.gameObject.SetActive (false);
		}
		if (!copper.gameObject.activeSelf)
		{
			copper.gameObject.SetActive (true);
		}
		if (silver.gameObject.activeSelf)
		{
			silver.gameObject.SetActive (false);
		}
		if (gold.gameObject.activeSelf)
		{
			gold.gameObject.SetActive (false);
		}
		if (diamond.gameObject.activeSelf)
		{
			diamond.gameObject.SetActive (false);
		}
		if (gnome.gameObject.activeSelf)
		{
			gnome.gameObject.SetActive (false);
		}
	}

	public void setSilver ()
	{
		isGnome = false;
		theDirt.enabled = false;
		if (coal.gameObject.activeSelf)
		{
			coal.gameObject.SetActive (false);
		}
		if (copper.gameObject.activeSelf)
		{
			copper.gameObject.SetActive (false);
		}
		if (!silver.gameObject.activeSelf)
		{
			silver.gameObject.SetActive (true);
		}
		if (gold.gameObject.activeSelf)
		{
			gold.gameObject.SetActive (false);
		}
		if (diamond.gameObject.activeSelf)
		{
			diamond.gameObject.SetActive (false);
		}
		if (gnome.gameObject.activeSelf)
		{
			gnome.gameObject.SetActive (false);
		}
	}

	public void setGold ()
	{
		isGnome = false;
		theDirt.enabled = false;
		if (coal.gameObject.activeSelf)
		{
			coal.gameObject.SetActive (false);
		}
		if (copper.gameObject.activeSelf)
		{
			copper.gameObject.SetActive (false);
		}
		if (silver.gameObject.activeSelf)
		{
			silver.gameObject.SetActive (false);
		}
		if (!gold.gameObject.activeSelf)
		{
			gold.gameObject.SetActive (true);
		}
		if (diamond.gameObject.activeSelf)
		{
			diamond.gameObject.SetActive (false);
		}
		if (gnome.gameObject.activeSelf)
		{
			gnome.gameObject.SetActive (false);
		}
	}

	public void setDiamond ()
	{
		isGnome = false;
		theDirt.enabled = false;
		if (coal.gameObject.activeSelf)
		{
			coal.gameObject.SetActive (false);
		}
		if (copper.gameObject.activeSelf)
		{
			copper.gameObject.SetActive (false);
		}
		if (silver.gameObject.activeSelf)
		{
			silver.gameObject.SetActive (false);
		}
		if (gold.gameObject.activeSelf)
		{
			gold.gameObject.SetActive (false);
		}
		if (!diamond.gameObject.activeSelf)
		{
			diamond.gameObject.SetActive (true);
		}
		if (gnome.gameObject.activeSelf)
		{
			gnome.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// The only look method that enables the dirt renderer.
	/// </summary>
	public void setDirt ()
	{
		isGnome = false;
		theDirt.enabled = true;
		if (coal.gameObject.activeSelf)
		{
			coal.gameObject.SetActive (false);
		}
		if (copper.gameObject.activeSelf)
		{
			copper.gameObject.SetActive (false);
		}
		if (silver.gameObject.activeSelf)
		{
			silver.gameObject.SetActive (false);
		}
		if (gold.gameObject.activeSelf)
		{
			gold.gameObject.SetActive (false);
		}
		if (diamond.gameObject.activeSelf)
		{
			diamond.gameObject.SetActive (false);
		}
		if (gnome.gameObject.activeSelf)
		{
			gnome.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Shows the gnome overlay without setting isGnome, so changeGnomes will only react if the
	/// caller sets the flag itself, as resetAllBlocks does.
	/// </summary>
	public void setGnomeBlock ()
	{
		theDirt.enabled = false;
		if (coal.gameObject.activeSelf)
		{
			coal.gameObject.SetActive (false);
		}
		if (copper.gameObject.activeSelf)
		{
			copper.gameObject.SetActive (false);
		}
		if (silver.gameObject.activeSelf)
		{
			silver.gameObject.SetActive (false);
		}
		if (gold.gameObject.activeSelf)
		{
			gold.gameObject.SetActive (false);
		}
		if (diamond.gameObject.activeSelf)
		{
			diamond.gameObject.SetActive (false);
		}
		if (!gnome.gameObject.activeSelf)
		{
			gnome.gameObject.SetActive (true);
		}
	}
}

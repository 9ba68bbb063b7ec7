/*
 * Plays menu feedback sounds from a ScrollingSlotBehaviour: a fixed clip when an item becomes
 * active and, when the active item is pressed, the clip carried by that item's context.
 * SoundPlayer is cached in Awake, before Start subscribes, and OnDestroy unsubscribes and drops
 * the reference.
 */
using UnityEngine;
using MainMenu.Behaviours;

public class MenuSounds : MonoBehaviour 
{
    [SerializeField]
    private ScrollingSlotBehaviour _scrollingSlotBehaviour;

    [SerializeField]
    private AudioClip _itemChangedSound;

    private SoundPlayer _soundPlayer;


    private void Awake()
    {
        _soundPlayer = LazySingletonBehaviour<SoundPlayer>.Instance;
    }

	private void Start () 
	{
        if(_scrollingSlotBehaviour != null)
        {
            _scrollingSlotBehaviour.ActiveItemPressed += _scrollingSlotBehaviour_ActiveItemPressed;
            _scrollingSlotBehaviour.ItemBecameActive += _scrollingSlotBehaviour_ItemBecameActive;
        }
	}

    private void _scrollingSlotBehaviour_ItemBecameActive(object sender, MenuContextEventArgs e)
    {
        if(_itemChangedSound != null)
        {
            _soundPlayer.PlaySound(_itemChangedSound);
        }
    }

    private void _scrollingSlotBehaviour_ActiveItemPressed (object sender, ActiveItemSelectedEventArgs e)
    {
        // The press sound comes from the item itself, so each item can carry its own clip or none.
        if(e.Item.Context.PressSound != null)
        {
            _soundPlayer.PlaySound(e.Item.Context.PressSound);
        }
    }

    private void OnDestroy()
    {
        if(_scrollingSlotBehaviour != null)
        {
            _scrollingSlotBehaviour.ActiveItemPressed -= _scrollingSlotBehaviour_ActiveItemPressed;
            _scrollingSlotBehaviour.ItemBecameActive -= _scrollingSlotBehaviour_ItemBecameActive;
        }

        _soundPlayer = null;
    }
}

/*
 * Writes a navigation item's fields, custom actions and children to a binary stream, and reads
 * them back in the same order. The stream has no field markers, so the reader depends on the
 * writer's exact sequence. Each action and child is preceded by its type name. On load, that name
 * is used to create the object, which is attached to the item and then reads its own fields;
 * children load their own children the same way.
 */
using System;
using System.IO;
using ElleLix.Client.CommonTypes;
using ElleLix.Client.Navigation.Action;

namespace ElleLix.Client.Navigation.Internal
{
    /// <summary>
    /// Writes and reads the properties, actions and children of a navigation item. Actions and children are
    /// written with their type name and created again from it, so each reads what it wrote itself.
    /// </summary>
    internal static class NavigationItemsSerializer
    {
        internal static void SaveNavigationItemProperties(
            NavigationItemInternal item,
            BinaryWriter writer,
            IVisualElementReferenceList references,
            IObjectReferenceList objectReferences)
        {
            // Null strings are written as empty, so after a load they come back as empty strings
            // rather than null.
            writer.Write(item.Name ?? string.Empty);
            writer.Write(item.Title ?? string.Empty);
            writer.Write(item.ShortcutKey ?? string.Empty);
            writer.Write(item.SecondaryText ?? string.Empty);
            writer.Write(item.IsHidden);
            writer.Write(item.Visible);
            writer.Write(item.AccessLevel);
            writer.Write(item.LoggedInUserRoles ?? string.Empty);
            // The enum is stored as its int value and cast back on load.
            writer.Write((int)item.AutoFillPanesMode);

            // The count goes first so the reader knows how many actions follow; the children below
            // are written the same way.
            writer.Write(item.CustomActions.Count);
            foreach (NavigationAction action in item.CustomActions)
            {
                // This type name is what the loader passes to Type.GetType to create the action
                // again.
                writer.Write(action.ActionType);
                action.Save(writer, references);
            }

            // All children are written, whoever may see them.
            writer.Write(item.NavItemsCore.Items.Count);
            foreach (NavigationItemInternal child in item.NavItemsCore.Items)
            {
                writer.Write(child.ItemType);
                child.Save(writer, references, objectReferences);
            }
        }

        internal static void LoadNavigationItemProperties(
            NavigationItemInternal item,
            BinaryReader reader,
            int version,
            IVisualElementReferenceList references)
        {
            // Each read must match the type and order of the writes in
            // SaveNavigationItemProperties; a change to one must be made in the other.
            item.SetName(reader.ReadString());
            item.SetTitle(reader.ReadString());
            item.ShortcutKey = reader.ReadString();
            item.SecondaryText = reader.ReadString();
            item.IsHidden = reader.ReadBoolean();
            item.Visible = reader.ReadBoolean();
            item.SetAccessLevel(reader.ReadInt32());
            item.SetLoggedInUserRoles(reader.ReadString());
            item.AutoFillPanesMode = (AutoFillPanesMode)reader.ReadInt32();

            // Actions and children join the item before they load, so that they load within its model.
            int actionCount = reader.ReadInt32();
            for (int i = 0; i < actionCount; i++)
            {
                // Type.GetType with throwOnError true throws when the saved name cannot be
                // resolved, and CreateInstance needs a parameterless constructor.
                NavigationAction action = (NavigationAction)Activator.CreateInstance(Type.GetType(reader.ReadString(), true));
                item.AddAction(action);
                action.Load(reader, version, references);
            }

            int childCount = reader.ReadInt32();
            for (int i = 0; i < childCount; i++)
            {
                NavigationItemInternal child = (NavigationItemInternal)Activator.CreateInstance(Type.GetType(reader.ReadString(), true));
                item.AddItem(child);
                child.Load(reader, version, references);
            }
        }
    }
}

/*
 * Defines a concrete persistent entity that adds a name to BaseEntity's id and version, and fills
 * in the identity and factory members for a single int key. Name goes through static helpers that
 * mirror the base ones. Its one slot sits above the base's two, found by subtracting an inherited
 * count of 2. Unmatched slot indices pass to the base switch. Instances built for the manager
 * receive the manager, then the flags, then the key from an IntIdentity.
 */
namespace OpenAccess.Samples.Model
{
    using System;
    using System.Reflection;
    using Telerik.OpenAccess.SPI.dataobjects;
    using Telerik.OpenAccess.SPI;

    /// <summary>
    /// Names id as the identity field and version as the version field for this type.
    /// </summary>
    [Telerik.OpenAccess.PersistentAttribute(IdentityField = "id", VersionField = "version")]
    public class BusinessPartner: BaseEntity
    {

		private string name;
		
		/// <summary>
		/// Set in the static constructor to the base's managed count, 2, so name is absolute slot
		/// 2.
		/// </summary>
		private static readonly int OpenAccessEnhancedInheritedFieldCount;
		private static readonly int OpenAccessEnhancedSlotCount;
       
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGetname(BusinessPartner instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
			StateManager mgr = instance.OpenAccessEnhancedStateManager;
			if (mgr != null)
			{
			  // 0 + 2 gives slot 2 for name.
			  int field = 0 + OpenAccessEnhancedInheritedFieldCount;
			  if (!mgr.isLoaded(instance, field))
				return mgr.getStringField(instance, field, instance.name);
			}
			}
			return instance.name;
        }

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetname(BusinessPartner instance, string value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
			StateManager mgr = instance.OpenAccessEnhancedStateManager;
			if (mgr != null)
			{
			  // As in the base setters, the field is left unchanged when the manager takes the
			  // write.
			  mgr.setStringField(instance, 0 + OpenAccessEnhancedInheritedFieldCount, instance.name, value);
			  return;
			}
			}
            instance.name = value;
        }

		/// <summary>
		/// Gets or sets the Name.
		/// </summary>
		public string Name
		{
			get
			{
				return OpenAccessEnhancedGetname(this);
			}
			set
			{
				OpenAccessEnhancedSetname(this, value);
			}
		}		
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override void OpenAccessEnhancedReplaceField(int index)
		{
			// Index 2 maps to case 0. Index 0 or 1 becomes -2 or -1, falls to default and is
			// handed to the base, which sees it unchanged and writes id or version.
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
				case 0:
                    this.name = OpenAccessEnhancedStateManager.replacingStringField(this, index);
					break;
				default:
					base.OpenAccessEnhancedReplaceField(index);
					break;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override void OpenAccessEnhancedProvideField(int index)
		{
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
				
				case 0:
					// Same mapping as the replace switch, sending name's value to the manager for
					// slot 2.
					OpenAccessEnhancedStateManager.providedStringField(this, index, this.name);
					break;
				default:
					base.OpenAccessEnhancedProvideField(index);
					break;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override void OpenAccessEnhancedCopyField(int index)
		{
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
				default: break;
			}
		}
        
        static BusinessPartner()
        {
			OpenAccessEnhancedSlotCount = 1;
			// Calling into BaseEntity runs its static constructor first if it has not run, so this
			// reads 2.
			OpenAccessEnhancedInheritedFieldCount = BaseEntity.OpenAccessEnhancedGetManagedFieldCount();
			FieldInfo[] fields = new FieldInfo[OpenAccessEnhancedSlotCount];
			fields[0] = typeof(BusinessPartner).GetField("name", BindingFlags.NonPublic|BindingFlags.Instance);
			Type baseType = typeof(BaseEntity);
			// Unlike the base, it registers a BusinessPartner instance together with the field and
			// base type.
			Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(BusinessPartner), fields, baseType, new BusinessPartner());
        }
		
		/// <summary>
		/// Total slots: 1 + 2 = 3.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static int OpenAccessEnhancedGetManagedFieldCount() { return OpenAccessEnhancedSlotCount + OpenAccessEnhancedInheritedFieldCount; }
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override void OpenAccessEnhancedCopyKeyFieldsToObjectId(ObjectIdFieldSupplier fs, object oid)
		{
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override void OpenAccessEnhancedCopyKeyFieldsToObjectId(object oid)
		{
			// The cast throws InvalidCastException for any other id type; past it, the call always
			// throws MemberAccessException.
			Telerik.OpenAccess.RT.OID.IntIdentity k = (Telerik.OpenAccess.RT.OID.IntIdentity)oid;
			throw new System.MemberAccessException("Called CopyKeyFieldsToOjectId with Single Field Id.");
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override void OpenAccessEnhancedCopyKeyFieldsFromObjectId(ObjectIdFieldConsumer fc, object oid)
		{
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override void OpenAccessEnhancedCopyKeyFieldsFromObjectId(object oid)
		{
			Telerik.OpenAccess.RT.OID.IntIdentity k = (Telerik.OpenAccess.RT.OID.IntIdentity)oid;
			// Writes the field directly, skipping the setter and any manager; a null oid throws
			// NullReferenceException at getKey.
			this.id = k.getKey();
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override object OpenAccessEnhancedNewObjectIdInstance()
		{
			// Reads the id field directly rather than through Id.
			return new Telerik.OpenAccess.RT.OID.IntIdentity(typeof(BusinessPartner), this.id);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override object OpenAccessEnhancedNewObjectIdInstance(string value)
		{
			// Builds the identity from its string form instead of from the field.
			return new Telerik.OpenAccess.RT.OID.IntIdentity(typeof(BusinessPartner), value);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override PersistenceCapable OpenAccessEnhancedNewInstance(StateManager sm, object oid)
        {
			BusinessPartner result = new BusinessPartner();
			// A fresh instance has no manager, so sm is assigned as is; this must precede
			// ReplaceFlags, which does nothing without a manager.
			result.OpenAccessEnhancedReplaceStateManager(sm);
			result.OpenAccessEnhancedReplaceFlags();
			// The key is copied last, straight into the id field.
			result.OpenAccessEnhancedCopyKeyFieldsFromObjectId(oid);
			return result;
        }

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override PersistenceCapable OpenAccessEnhancedNewInstance(StateManager sm)
        {
			BusinessPartner result = new BusinessPartner();
			result.OpenAccessEnhancedReplaceStateManager(sm);
			result.OpenAccessEnhancedReplaceFlags();
			return result;
        }

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override object OpenAccessEnhancedMemberwiseClone()
        {
            // Adds nothing; the base clone already copies name along with every other field.
            return base.OpenAccessEnhancedMemberwiseClone();
        }
    }
}

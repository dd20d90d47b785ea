/*
 * Defines an abstract persistent root type that holds an integer id and version, whose reads and
 * writes can be routed through a StateManager instead of the plain fields. Each property goes
 * through a static Get/Set helper that checks OpenAccessEnhancedFlags and the attached manager,
 * and it falls back to the field when either says so. The manager talks back through numbered
 * slots. ReplaceField writes a slot from the manager, and ProvideField hands a slot's value to it.
 * Slot numbers are offset by OpenAccessEnhancedInheritedFieldCount so subclasses can stack their
 * own slots above these two. The static constructor registers both fields, in slot order, with
 * PersistentClassesRegistry.
 */
namespace OpenAccess.Samples.Model
{
    using System;
    using System.Reflection;
    using Telerik.OpenAccess.SPI.dataobjects;
    using Telerik.OpenAccess.SPI;

    /// <summary>
    /// Contains the base entity type that defines identifier and version as
    /// optional implicit optimistic concurrency control (OCC).
    /// </summary>
	[Telerik.OpenAccess.PersistentAttribute()]
	public abstract class BaseEntity : PersistenceCapable
	{
		/// <summary>
		/// Slot 0 relative to this class; subclass key-copying code also assigns it directly,
		/// without going through the manager.
		/// </summary>
		protected int id;
		/// <summary>
		/// Slot 1, exposed through Version, which, unlike Id, has a public setter.
		/// </summary>
		protected int version;
		
		/// <summary>
		/// Number of managed slots owned by base types. It is 0 here because BaseEntity registers
		/// with no base type, so its slots are absolute indices 0 and 1. Being private, each
		/// subclass keeps its own copy.
		/// </summary>
		private static readonly int OpenAccessEnhancedInheritedFieldCount;
        /// <summary>
        /// Marked NonSerialized, so a serialized copy carries neither the manager nor the flags; a
        /// null manager means reads and writes use the fields directly.
        /// </summary>
        [NonSerialized()]
		protected StateManager OpenAccessEnhancedStateManager;
        /// <summary>
        /// Positive values let reads consult the manager, and any nonzero value routes writes to
        /// it; 0 keeps both on the plain fields. It is set from the manager by
        /// OpenAccessEnhancedReplaceFlags and forced to 1 on clones.
        /// </summary>
        [NonSerialized()]
		protected short OpenAccessEnhancedFlags;
		/// <summary>
		/// Count of slots declared by this class itself (2); it is added to the inherited count to
		/// give the total that a subclass builds on.
		/// </summary>
		private static readonly int OpenAccessEnhancedSlotCount;
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static int OpenAccessEnhancedGetid(BaseEntity instance)
		{
			// Reads go to the manager only when the flags are positive and a manager is attached;
			// otherwise the field is returned as is.
			if (instance.OpenAccessEnhancedFlags > 0)
			{
			StateManager mgr = instance.OpenAccessEnhancedStateManager;
			if (mgr != null)
			{
			  // Absolute slot index; with an inherited count of 0 this is 0.
			  int field = 0 + OpenAccessEnhancedInheritedFieldCount;
			  // Only an unloaded slot is fetched, with the current field value passed along; a
			  // loaded slot skips the manager and falls through to the field.
			  if (!mgr.isLoaded(instance, field))
				return mgr.getIntField(instance, field, instance.id);
			}
			}
			return instance.id;
        }

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetid(BaseEntity instance, int value)
		{
			// Any nonzero flag, negative included, sends the write to the manager, whereas the
			// getter needs a positive one.
			if (instance.OpenAccessEnhancedFlags != 0)
			{
			StateManager mgr = instance.OpenAccessEnhancedStateManager;
			if (mgr != null)
			{
			  // The manager receives both the old and the new value, and this path leaves
			  // instance.id unchanged; the field changes only when something later writes it, such
			  // as OpenAccessEnhancedReplaceField.
			  mgr.setIntField(instance, 0 + OpenAccessEnhancedInheritedFieldCount, instance.id, value);
			  return;
			}
			}
            instance.id = value;
        }

		/// <summary>
        /// Gets the Identifier. Unique database identifier.
        /// </summary>
		public int Id
		{
			// Id has no setter; within these types the id changes through OpenAccessEnhancedSetid,
			// slot replacement, or key copying from an object id.
			get
			{
				return OpenAccessEnhancedGetid(this);
			}
		}

		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static int OpenAccessEnhancedGetversion(BaseEntity instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
			StateManager mgr = instance.OpenAccessEnhancedStateManager;
			if (mgr != null)
			{
			  // Slot 1 plus the inherited count, so 1 for BaseEntity itself.
			  int field = 1 + OpenAccessEnhancedInheritedFieldCount;
			  if (!mgr.isLoaded(instance, field))
				return mgr.getIntField(instance, field, instance.version);
			}
			}
			return instance.version;
        }

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetversion(BaseEntity instance, int value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
			StateManager mgr = instance.OpenAccessEnhancedStateManager;
			if (mgr != null)
			{
			  // Same routing as the id setter, but for slot 1.
			  mgr.setIntField(instance, 1 + OpenAccessEnhancedInheritedFieldCount, instance.version, value);
			  return;
			}
			}
            instance.version = value;
        }

		/// <summary>
        /// Gets or sets the VersionNumber. The version number is used to implement optimistic concurrency control (OCC).
        /// </summary>
		public int Version
		{
			get
			{
				return OpenAccessEnhancedGetversion(this);
			}
			set
			{
				OpenAccessEnhancedSetversion(this, value);
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsPersistent()
		{
			// Without a manager the instance reports not persistent; the other state queries below
			// follow the same rule and return false or null.
			if (OpenAccessEnhancedStateManager == null) return false;
			return OpenAccessEnhancedStateManager.isPersistent(this);
		}
		
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsTransactional()
		{
			if (OpenAccessEnhancedStateManager == null) return false;
			return OpenAccessEnhancedStateManager.isTransactional(this);
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsNew()
		{
			if (OpenAccessEnhancedStateManager == null) return false;
			return OpenAccessEnhancedStateManager.isNew(this);
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsDirty()
		{
			if (OpenAccessEnhancedStateManager == null) return false;
			return OpenAccessEnhancedStateManager.isDirty(this);
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsDeleted()
		{
			if (OpenAccessEnhancedStateManager == null) return false;
			return OpenAccessEnhancedStateManager.isDeleted(this);
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OpenAccessEnhancedMakeDirty(string fieldName)
		{
			// With no manager the dirty mark is dropped without error.
			if (OpenAccessEnhancedStateManager == null) return;
			OpenAccessEnhancedStateManager.makeDirty(this, fieldName);
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public Telerik.OpenAccess.SPI.IPersistenceManager OpenAccessEnhancedGetPersistenceManager()
		{
			if (OpenAccessEnhancedStateManager == null) return null;
			return OpenAccessEnhancedStateManager.GetPersistenceManager(this);
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public object OpenAccessEnhancedGetObjectId()
		{
			if (OpenAccessEnhancedStateManager == null) return null;
			return OpenAccessEnhancedStateManager.getObjectId(this);
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public object OpenAccessEnhancedGetTransactionalObjectId()
		{
			if (OpenAccessEnhancedStateManager == null) return null;
			return OpenAccessEnhancedStateManager.getTransactionalObjectId(this);
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceStateManager(StateManager sm)
		{
			// An attached manager picks the replacement itself through replacingStateManager and
			// may return something other than sm; only an instance without a manager takes sm
			// directly.
			if (OpenAccessEnhancedStateManager != null)
				OpenAccessEnhancedStateManager = OpenAccessEnhancedStateManager.replacingStateManager(this, sm);
			else
				OpenAccessEnhancedStateManager = sm;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceField(int index)
		{
			// Subtracting the inherited count turns the absolute index into this class's slot; for
			// BaseEntity, index 1 becomes case 1 and writes version.
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
				case 0:
                    // Requires an attached manager; a null one throws NullReferenceException here.
                    this.id = OpenAccessEnhancedStateManager.replacingIntField(this, index);
					break;
				case 1:
                    this.version = OpenAccessEnhancedStateManager.replacingIntField(this, index);
					break;
				// Any index other than 0 or 1 ends in MemberAccessException, so subclasses must
				// handle their own slots before delegating here.
				case -1:
				default:
					throw new global::System.MemberAccessException("Internal error: struct slot access (replaceField_invalidSlotNumber, slot=-1)");
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedProvideField(int index)
		{
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
				case 0:
					// Hands the current field value to the manager, the reverse direction of
					// OpenAccessEnhancedReplaceField.
					OpenAccessEnhancedStateManager.providedIntField(this, index, this.id);
					break;
				case 1:
					OpenAccessEnhancedStateManager.providedIntField(this, index, this.version);
					break;
				case -1:
				default:
					throw new global::System.MemberAccessException("Internal error: struct slot access (provideField_invalidSlotNumber, slot=-1)");
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedCopyField(int index)
		{
			// Has only a default case, so no index copies anything.
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
				default: break;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OpenAccessEnhancedPreSerialize()
		{
			if (OpenAccessEnhancedStateManager == null) return;
			OpenAccessEnhancedStateManager.preSerialize(this);
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceFlags()
		{
			// Flags stay unchanged when no manager is attached, which is why a new instance must
			// get its manager first.
			if (OpenAccessEnhancedStateManager == null) return;
			OpenAccessEnhancedFlags = OpenAccessEnhancedStateManager.replacingFlags(this);
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OpenAccessEnhancedReplaceFields(int[] fieldIndices)
		{
			// Slots are handled in array order through the virtual per-slot method, so subclass
			// overrides apply; an empty array does nothing and a null one throws
			// NullReferenceException.
			for (int i = 0; i < fieldIndices.Length; ++i)
				OpenAccessEnhancedReplaceField(fieldIndices[i]);
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OpenAccessEnhancedProvideFields(int[] fieldIndices)
		{
			for (int i = 0; i < fieldIndices.Length; ++i)
				OpenAccessEnhancedProvideField(fieldIndices[i]);
		}
		
		/// <summary>
		/// Empty; neither other nor the indices are read.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OpenAccessEnhancedCopyFields(object other, int[] fieldIndices)
		{
		}

        static BaseEntity()
        {
			// Must match the fields registered below and the cases handled by the replace and
			// provide switches.
			OpenAccessEnhancedSlotCount = 2;
			OpenAccessEnhancedInheritedFieldCount = 0;
			// Array position is the slot number, so id must stay at 0 and version at 1 to match
			// the switches.
			FieldInfo[] fields = new FieldInfo[OpenAccessEnhancedSlotCount];
			// NonPublic with Instance finds the protected fields by exact name; a renamed field
			// would leave null in the array.
			fields[0] = typeof(BaseEntity).GetField("id", BindingFlags.NonPublic|BindingFlags.Instance);
			fields[1] = typeof(BaseEntity).GetField("version", BindingFlags.NonPublic|BindingFlags.Instance);
			// No base type is passed, and null is given where BusinessPartner passes an instance,
			// which this abstract class could not supply.
			Type baseType = null;
			Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(BaseEntity), fields, baseType, null);
        }
		
		/// <summary>
		/// Total slots through this class: 2 + 0 = 2; BusinessPartner uses this as its inherited
		/// count.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static int OpenAccessEnhancedGetManagedFieldCount() { return OpenAccessEnhancedSlotCount + OpenAccessEnhancedInheritedFieldCount; }
		
		/// <summary>
		/// The key-copying and factory members below are empty or return null here, and
		/// BusinessPartner overrides each of them for its int identity.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(ObjectIdFieldSupplier fs, object oid)
		{
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(object oid)
		{
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(ObjectIdFieldConsumer fc, object oid)
		{
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(object oid)
		{
		}
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual object OpenAccessEnhancedNewObjectIdInstance()
		{
			return null;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual object OpenAccessEnhancedNewObjectIdInstance(string value)
		{
			return null;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual PersistenceCapable OpenAccessEnhancedNewInstance(StateManager sm, object oid)
        {
			return null;
        }

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual PersistenceCapable OpenAccessEnhancedNewInstance(StateManager sm)
        {
			return null;
        }

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected virtual object OpenAccessEnhancedMemberwiseClone()
        {
            // Runs preSerialize on the source before the copy is taken; a source without a manager
            // skips it.
            OpenAccessEnhancedPreSerialize();
            // MemberwiseClone keeps the runtime type, so cloning a BusinessPartner yields a
            // BusinessPartner with the same name, id and version.
            BaseEntity newobj = (BaseEntity)this.MemberwiseClone();
            // detach from source
            newobj.OpenAccessEnhancedFlags = 1;
            // With flags at 1 but no manager, every getter and setter on the copy falls through to
            // the plain fields.
            newobj.OpenAccessEnhancedStateManager = null;
            return newobj;
        }
	}
}

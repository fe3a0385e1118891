/*
 * Holds a tooltip's message text and its target object, anchor and caption references, which are
 * plain settable fields. Setting the message stores it first and then pushes it to a text
 * component only if a check passes. The position, scale and transform helpers all resolve the
 * owning object and act on its transform. BuildTooltipText walks the ToolTip components under that
 * object: the first receives localized text and a visibility flag, the rest are hidden, and the
 * input string is returned unchanged.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using UnityEngine;
using TMPro;

namespace App.Ui
{
    internal class TooltipController
    {
		public string MessageValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private GameObject targetObject;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Transform anchor;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TextMeshProUGUI caption;

		public GameObject GameObject { get => Target(); internal set => SetTarget(value); }

		public GameObject gameObject { get => Target(); internal set => SetTarget(value); }

		public Transform Transform { get => Anchor(); internal set => SetAnchor(value); }

		public TextMeshProUGUI TextComponent { get => Caption(); internal set => SetCaption(value); }

		public string Name { get => Message(); set => SetMessage(value); }

		public TooltipController()
		{
			Bootstrap.Invoke(Bootstrap.Instance01);
			Bootstrap.Invoke(Bootstrap.Instance02);
		}

		public string Message()
		{
			return MessageValue;
		}

		/// <summary>
		/// The field is assigned before the check, so Message() returns the new value even when the
		/// text component is not updated.
		/// </summary>
		public void SetMessage(string a)
		{
			MessageValue = a;
			if (ObjectValidator.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), null, ObjectValidator.Instance))
			{
				Holder0142.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), MessageValue, Holder0142.Instance05);
			}
		}

		public GameObject Target()
		{
			return targetObject;
		}

		internal void SetTarget(GameObject a)
		{
			targetObject = a;
		}

		public Transform Anchor()
		{
			return anchor;
		}

		internal void SetAnchor(Transform a)
		{
			anchor = a;
		}

		public TextMeshProUGUI Caption()
		{
			return caption;
		}

		internal void SetCaption(TextMeshProUGUI a)
		{
			caption = a;
		}

		public virtual void SetActive(bool a)
		{
			SerializerToggle.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), a, SerializerToggle.Alpha);
		}

		public void SetTextColor(Color a)
		{
			Holder004.Invoke(InstanceHolder05.Invoke(this, InstanceHolder05.First), a, Holder004.Instance);
		}

		public void ShowFormattedText(string a)
		{
			TextMeshProUGUI obj = InstanceHolder05.Invoke(this, InstanceHolder05.First);
			// The arguments (16, 2) are the expected literal length and the number of formatted
			// holes. The calls below append three literal pieces around exactly two values: the
			// argument and a value taken from this instance.
			DefaultInterpolatedStringHandler val = new DefaultInterpolatedStringHandler(16, 2);
			Holder071.Invoke(ref val, Strings.Invoke(5912, Strings.Instance01), Holder071.Instance);
			Holder071.Invoke(ref val, a, Holder071.Shared);
			Holder071.Invoke(ref val, Strings.Invoke(5930, Strings.Instance01), Holder071.Instance);
			Holder071.Invoke(ref val, ValueExtractor.Invoke(this, ValueExtractor.Item08), Holder071.Shared);
			Holder071.Invoke(ref val, Strings.Invoke(5936, Strings.Instance01), Holder071.Instance);
			Holder0142.Invoke(obj, Formatter.Invoke(ref val, Formatter.ToStringAndClear), Holder0142.Instance05);
		}

		public void SetPosition(Vector3 a)
		{
			InstanceHolder01.Invoke(TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), TransformFactory.Primary), Quaternions.Invoke(a, Quaternions.Euler), InstanceHolder01.Local);
		}

		public void SetScale(Vector3 a)
		{
			TransformSetter.Invoke(TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), TransformFactory.Primary), a, TransformSetter.Item02);
		}

		public GameObject FindTargetObject()
		{
			return ObjectFinder.Invoke(this, ObjectFinder.Default);
		}

		public Transform GetTargetTransform()
		{
			return TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), TransformFactory.Primary);
		}

		public Transform GetTransformOf(GameObject a)
		{
			Transform result;
			// The transform of the argument is captured in result while being passed, together
			// with the target's transform, to the call. That same transform is returned.
			Holder0122.Invoke(TransformFactory.Invoke(ObjectFinder.Invoke(this, ObjectFinder.Default), TransformFactory.Primary), result = TransformFactory.Invoke(a, TransformFactory.Primary), Holder0122.Instance02);
			return result;
		}

		public virtual string BuildTooltipText(string a)
		{
			// The flag stays false until the first ToolTip found has been handled. It separates
			// the first component from the rest.
			bool flag = false;
			IEnumerator<ToolTip> val = ObjectFinder.Invoke(this, ObjectFinder.Default).GetComponentsInChildren<ToolTip>().GetEnumerator();
			try
			{
				while (KeyInputs.Invoke(val, KeyInputs.Shared))
				{
					ToolTip ptr = val.Current;
					if (!flag)
					{
						flag = true;
						Holder087.Invoke(ptr, LocalizationHelper.Invoke(a, null, null, null, LocalizationHelper.Localize), Holder087.Instance);
						// The first tooltip's toggle is the negation of a check made on the input
						// string.
						SerializerToggle.Invoke(ptr, !InstanceHolder08.Invoke(a, InstanceHolder08.Third), SerializerToggle.Beta);
					}
					else
					{
						// Every later tooltip is turned off, so at most one keeps the text.
						SerializerToggle.Invoke(ptr, false, SerializerToggle.Beta);
					}
				}
			}
			finally
			{
				// The finally block disposes the enumerator even if one of the calls in the loop
				// throws.
				if (val != null)
				{
					DisposableHelper.Invoke(val, DisposableHelper.Dispose);
				}
			}
			// The input string is returned as given, not the localized text that was set on the
			// tooltip.
			return a;
		}
    }
}

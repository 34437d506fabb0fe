/*
 * Carries a tip box's type, text, linked UIBoxBase and Action callback. By default it is a Confirm
 * tip with empty text and no box or action.
 */
using System;


public class TipData {
	public TipData(EnumDataDef.TipType _type = EnumDataDef.TipType.Confirm,
		string _content = "",
		UIBoxBase _intentBox = null, Action _action = null) {
		type = _type;
		Content = _content;
		intentBox = _intentBox;
		action = _action;
	}

	public EnumDataDef.TipType type {
		get;
		set;
	}

	public string Content {
		get;
		set;
	}

	public UIBoxBase intentBox {
		get;
		set;
	}

	public Action action {
		get;
		set;
	}
}

/*
 * Contract for a survey node: its own type, allowed child types, a name for each object, and
 * adding its report row to a shared list.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.QuantitySurvey.QuantityElements {
	
	public interface IQuantityNode {
		void CreateElementInfo ( List<AnyBaseInformation> detInfoList );
		string GetName ( IBaseObject baseObject );
		Type Type { get; }
		List<Type> ChildTypes { get; }
	}
}

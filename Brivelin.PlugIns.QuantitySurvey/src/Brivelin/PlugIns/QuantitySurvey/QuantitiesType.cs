/*
 * Names the three kinds of quantity measured: length, area and volume.
 */
using System.Resources;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.QuantitySurvey {
	public enum QuantitiesType {
		Length,
		Area,
		Volume
	}
}

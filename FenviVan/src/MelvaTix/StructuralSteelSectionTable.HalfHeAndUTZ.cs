/*
 * Adds the half-HE (1/2 HEA, 1/2 HEB, 1/2 HEM), U, T and Z section series, each as a Table element
 * filled with rows of tab-separated numbers. Every method creates its table from the shared
 * document and sets a literal series code and a title found by resource key. It then calls AddRow
 * once per row in the listed order and appends the table to the shared root at the end. Rows hold
 * nine values in the half-HE tables, four in U, three in Z and two in T, so AddRow receives rows
 * of several widths.
 */
using System.Xml;

namespace FenviVan.MelvaTix
{
	internal partial class StructuralSteelSectionTable
	{
		private void AddHalfHeaTable()
		{
			System.Xml.XmlNode xmlNode = this.document.CreateElement("Table");
			// The series code contains a space and a slash, "1/2 HEA", and is stored as the
			// attribute value exactly as written.
			this.SetTableAttribute(xmlNode, "series", "1/2 HEA");
			this.SetTableAttribute(xmlNode, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfHEA"));
			// Each value sits between tab characters and may carry a padding space; "\t64
			// \t110\t..." gives "64 ", "110" and so on. Half-HEA and half-HEB rows begin with a
			// tab while half-HEM rows do not, so a new row should follow the layout of its
			// neighbours.
			this.AddRow(xmlNode, "\t64 \t110\t0.72\t60.3\t0 \t91 \t0 \t157.5\t6.82\t");
			this.AddRow(xmlNode, "\t73 \t117\t0.86\t68.2\t0 \t96 \t0 \t171\t6.66\t");
			this.AddRow(xmlNode, "\t85 \t126\t1.06\t81 \t0 \t101\t0 \t192 \t6.54\t");
			this.AddRow(xmlNode, "\t96 \t134\t1.25\t93.1\t0 \t106\t0 \t212 \t6.43\t");
			this.AddRow(xmlNode, "\t104\t140\t1.4 \t101 \t0 \t110\t0 \t226 \t6.35\t");
			this.AddRow(xmlNode, "\t126\t158\t1.8 \t139 \t0 \t125\t0 \t258 \t6.25\t");
			this.AddRow(xmlNode, "\t145\t175\t2.16\t172 \t0 \t137\t0 \t289 \t6.21\t");
			this.AddRow(xmlNode, "\t173\t200\t2.8 \t229 \t0 \t157\t0 \t347 \t6.05\t");
			this.AddRow(xmlNode, "\t198\t221\t3.38\t291 \t0 \t173\t0 \t399 \t5.98\t");
			this.AddRow(xmlNode, "\t215\t236\t3.84\t334 \t0 \t184\t0 \t435 \t5.9 \t");
			this.AddRow(xmlNode, "\t253\t275\t5.02\t489 \t0 \t214\t0 \t522 \t5.81\t");
			this.AddRow(xmlNode, "\t310\t334\t7.28\t884 \t0 \t261\t0 \t660 \t5.81\t");
			this.AddRow(xmlNode, "\t360\t386\t9.51\t1446\t0 \t299\t0 \t777 \t5.87\t");
			this.AddRow(xmlNode, "\t427\t458\t13.29\t2502\t1.2\t349\t0.59\t947 \t6.02\t");
			this.AddRow(xmlNode, "\t508\t542\t18.4\t3669\t3.37\t394\t1.54\t1124\t6.26\t");
			this.AddRow(xmlNode, "\t614\t648\t27.47\t6462\t11.72 \t464\t4.49\t1420\t7.05\t");
			this.AddRow(xmlNode, "\t752\t752\t40.12\t11271\t37.21\t575\t11.15\t1808\t7.94\t");
			this.AddRow(xmlNode, "\t900\t850\t52.85\t17093\t86.88\t706\t24.8 \t2182\t8.89\t");
			this.AddRow(xmlNode, "\t1102\t990\t74.93\t28847\t284.3\t877\t68.6 \t2777\t10.6\t");
			// Each half-HE table ends with one more AddRow call after its 19 numeric rows; the U,
			// T and Z tables have no such call.
			this.AddRow(xmlNode, "");
			this.root.AppendChild(xmlNode);
		}

		private void AddHalfHebTable()
		{
			System.Xml.XmlNode xmlNode = this.document.CreateElement("Table");
			this.SetTableAttribute(xmlNode, "series", "1/2 HEB");
			this.SetTableAttribute(xmlNode, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfHEB"));
			// Same nine-value layout as half-HEA, including the leading tab on every row.
			this.AddRow(xmlNode, "\t64 \t118\t1.09\t97.2\t0 \t94.5\t0 \t173 \t8.2 \t");
			this.AddRow(xmlNode, "\t73 \t125\t1.28\t116 \t0 \t100 \t0 \t186 \t8.12\t");
			this.AddRow(xmlNode, "\t85 \t133\t1.54\t137 \t0 \t105 \t0 \t206 \t7.98\t");
			this.AddRow(xmlNode, "\t96 \t141\t1.81\t156 \t0 \t110 \t0 \t225 \t7.87\t");
			this.AddRow(xmlNode, "\t104 \t147\t2.06\t174 \t0 \t114 \t0 \t240 \t7.81\t");
			this.AddRow(xmlNode, "\t126 \t166\t2.67\t239 \t0 \t131 \t0 \t274 \t7.47\t");
			this.AddRow(xmlNode, "\t145 \t183\t3.2 \t295 \t0 \t142 \t0 \t305 \t7.38\t");
			this.AddRow(xmlNode, "\t173 \t208\t4.13\t417 \t0 \t163 \t0 \t364 \t7.29\t");
			this.AddRow(xmlNode, "\t198 \t229\t4.97\t542 \t0 \t180 \t0 \t417 \t7.29\t");
			this.AddRow(xmlNode, "\t215 \t244\t5.63\t633 \t0 \t191 \t0 \t454 \t7.22\t");
			this.AddRow(xmlNode, "\t253 \t283\t7.39\t932 \t0 \t221 \t0 \t544 \t7.1 \t");
			this.AddRow(xmlNode, "\t310 \t340\t10.7\t1709\t0 \t270 \t0 \t683 \t7.05\t");
			this.AddRow(xmlNode, "\t360 \t395\t14.2\t2765\t0 \t308 \t0 \t801 \t7.06\t");
			this.AddRow(xmlNode, "\t425 \t472\t20.2\t4859\t1.2\t360 \t0.59\t973 \t7.06\t");
			this.AddRow(xmlNode, "\t512 \t564\t28.7\t8837\t3.38\t423 \t1.55\t1389\t7.16\t");
			this.AddRow(xmlNode, "\t619 \t677\t41.3\t15372\t11.72\t508 \t4.51\t1825\t7.54\t");
			this.AddRow(xmlNode, "\t763 \t806\t58.8\t27265\t37.6 \t638 \t11.28\t2432\t8.27\t");
			this.AddRow(xmlNode, "\t919 \t919\t76.3\t38709\t87.96\t812 \t24.98\t2934\t9.83\t");
			this.AddRow(xmlNode, "\t1129\t1043\t100.1\t61418\t291.6\t1049\t69.25\t4023\t11.3\t");
			this.AddRow(xmlNode, "");
			this.root.AppendChild(xmlNode);
		}

		private void AddHalfHemTable()
		{
			System.Xml.XmlNode xmlNode = this.document.CreateElement("Table");
			this.SetTableAttribute(xmlNode, "series", "1/2 HEM");
			this.SetTableAttribute(xmlNode, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_halfHEM"));
			// Unlike the other two half-HE tables, these rows start directly with the first value
			// and have no leading tab.
			this.AddRow(xmlNode, "64 \t140 \t2.0 \t191 \t0 \t0 \t0 \t311 \t10.9\t");
			this.AddRow(xmlNode, "73 \t159 \t2.49\t252 \t0 \t0 \t0 \t341 \t10.6\t");
			this.AddRow(xmlNode, "85 \t171 \t2.85\t284 \t0 \t0 \t0 \t374 \t10 \t");
			this.AddRow(xmlNode, "96 \t190 \t3.56\t372 \t0 \t0 \t0 \t450 \t10.2\t");
			this.AddRow(xmlNode, "104\t204 \t4.12\t440 \t0 \t0 \t0 \t498 \t10.3\t");
			this.AddRow(xmlNode, "126\t222 \t4.97\t580 \t0 \t0 \t0 \t572 \t10.8\t");
			this.AddRow(xmlNode, "145\t243 \t5.93\t718 \t0 \t0 \t0 \t634 \t11.1\t");
			this.AddRow(xmlNode, "173\t262 \t6.96\t851 \t0 \t0 \t0 \t694 \t11.1\t");
			this.AddRow(xmlNode, "198\t278 \t8.06\t976 \t0 \t0 \t0 \t745 \t11.1\t");
			this.AddRow(xmlNode, "215\t298 \t9.28\t1210\t0 \t0 \t0 \t861 \t11.4\t");
			this.AddRow(xmlNode, "253\t334 \t12.6\t1822\t0 \t0 \t0 \t1093\t12.1\t");
			this.AddRow(xmlNode, "310\t358 \t15.7\t2935\t0 \t0 \t0 \t1531\t13.6\t");
			this.AddRow(xmlNode, "360\t385 \t18.7\t4005\t0 \t0 \t0 \t1915\t14.6\t");
			this.AddRow(xmlNode, "421\t412 \t21.5\t5730\t1.2\t0 \t0 \t2308\t16.3\t");
			this.AddRow(xmlNode, "500\t444 \t26.7\t8586\t3.37\t0 \t0 \t2865\t17.9\t");
			this.AddRow(xmlNode, "605\t492 \t33.7\t14893\t11.27\t0 \t0 \t3747\t21.0\t");
			this.AddRow(xmlNode, "747\t510 \t44 \t28072\t37.21\t0 \t0 \t5082\t24.9\t");
			this.AddRow(xmlNode, "895\t312 \t58.9\t45204\t86.76\t0 \t0 \t7634\t27.7\t");
			this.AddRow(xmlNode, "1101\t376 \t97.9\t99630\t284.3\t0 \t0 \t14104\t32.5\t");
			this.AddRow(xmlNode, "");
			this.root.AppendChild(xmlNode);
		}

		private void AddUTable()
		{
			System.Xml.XmlNode xmlNode = this.document.CreateElement("Table");
			this.SetTableAttribute(xmlNode, "series", "U");
			this.SetTableAttribute(xmlNode, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_U"));
			// Rows stay in the listed order, which is not ascending by first value (91 on one row,
			// 28 on the next), so code reading this table cannot assume it is sorted.
			this.AddRow(xmlNode, "32 \t33 \t46.1\t45.2 \t");
			this.AddRow(xmlNode, "38 \t44 \t19 \t26.9 \t");
			this.AddRow(xmlNode, "43 \t75 \t116 \t165 \t");
			this.AddRow(xmlNode, "44 \t42 \t50 \t68.3 \t");
			this.AddRow(xmlNode, "50 \t58 \t74 \t106 \t");
			this.AddRow(xmlNode, "55 \t81 \t114 \t229 \t");
			this.AddRow(xmlNode, "60 \t85 \t127 \t295 \t");
			this.AddRow(xmlNode, "71 \t94 \t173 \t471 \t");
			this.AddRow(xmlNode, "80 \t110\t207 \t676 \t");
			this.AddRow(xmlNode, "91 \t128\t258 \t996 \t");
			this.AddRow(xmlNode, "28 \t24 \t18.6\t11.9 \t");
			this.AddRow(xmlNode, "29 \t35 \t36.2\t39.3 \t");
			this.AddRow(xmlNode, "32 \t40 \t49.3\t56 \t");
			this.AddRow(xmlNode, "35 \t49 \t65.2\t111 \t");
			this.AddRow(xmlNode, "36 \t48 \t66 \t124 \t");
			this.AddRow(xmlNode, "40 \t50 \t71.6\t170 \t");
			this.AddRow(xmlNode, "44 \t62 \t94.5\t295 \t");
			this.AddRow(xmlNode, "48 \t73 \t120 \t451 \t");
			this.AddRow(xmlNode, "51 \t85 \t147 \t586 \t");
			this.AddRow(xmlNode, "55 \t98 \t179 \t747 \t");
			this.AddRow(xmlNode, "58 \t93 \t181 \t816 \t");
			this.AddRow(xmlNode, "63 \t110\t238 \t1234\t");
			this.AddRow(xmlNode, "68 \t145\t450 \t1966\t");
			this.AddRow(xmlNode, "73 \t180\t750 \t2874\t");
			// U, T and Z end right after their last numeric row.
			this.root.AppendChild(xmlNode);
		}

		private void AddTTable()
		{
			System.Xml.XmlNode xmlNode = this.document.CreateElement("Table");
			this.SetTableAttribute(xmlNode, "series", "T");
			this.SetTableAttribute(xmlNode, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_T"));
			// Two values per row; "14.4\t30 \t" gives "14.4" and "30 ".
			this.AddRow(xmlNode, "14.4\t30 \t");
			this.AddRow(xmlNode, "26.5\t61 \t");
			this.AddRow(xmlNode, "12.2\t16.1\t");
			this.AddRow(xmlNode, "28.5\t45.9\t");
			this.AddRow(xmlNode, "24.4\t52.5\t");
			this.AddRow(xmlNode, "63.6\t104\t");
			this.AddRow(xmlNode, "8.53\t18.5\t");
			this.AddRow(xmlNode, "16.74\t23 \t");
			this.AddRow(xmlNode, "39.4\t69.8\t");
			this.AddRow(xmlNode, "89.4\t186\t");
			this.root.AppendChild(xmlNode);
		}

		private void AddZTable()
		{
			System.Xml.XmlNode xmlNode = this.document.CreateElement("Table");
			this.SetTableAttribute(xmlNode, "series", "Z");
			this.SetTableAttribute(xmlNode, "title", FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_Z"));
			// Three values per row, kept in the order written here.
			this.AddRow(xmlNode, "30 \t85 \t5.5 \t");
			this.AddRow(xmlNode, "35 \t130\t9 \t");
			this.AddRow(xmlNode, "24 \t73 \t7 \t");
			this.AddRow(xmlNode, "25 \t117\t28 \t");
			this.AddRow(xmlNode, "27 \t113\t81 \t");
			this.AddRow(xmlNode, "22 \t48 \t48 \t");
			this.AddRow(xmlNode, "45 \t100\t142 \t");
			this.AddRow(xmlNode, "19.1\t32.9\t12.8 \t");
			this.AddRow(xmlNode, "25.1\t34.1\t23 \t");
			this.root.AppendChild(xmlNode);
		}
	}
}

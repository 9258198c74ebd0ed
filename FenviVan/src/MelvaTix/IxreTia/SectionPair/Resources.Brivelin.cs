namespace FenviVan.MelvaTix.IxreTia.SectionPair {}

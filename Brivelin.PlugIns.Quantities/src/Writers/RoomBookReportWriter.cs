/*
 * Builds the report's data from the active document's building model, keeping only rooms whose
 * GUIDs are in the export data's RoomGuids. For a RoomBookWoFlVExportData it produces a flat list
 * of ApartmentInfo entries: one per apartment, plus one per-building entry that collects selected
 * rooms belonging to no apartment. For a RoomBookDIN277ExportData it produces a building, story
 * and room hierarchy, and passes the ShowVolume and ShowArea flags on as export variables. The
 * result is stored in genericExportList. In file mode the user must first pick an export file, and
 * then base.Write performs the export.
 */
using System;
using System.Collections.Generic;
using Brivelin.PlugIns.Quantities.Export;
using Brivelin.CyCore.Export;
using Brivelin.CyCore;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC;
using Brivelin.CyCore.Quantities;

namespace Brivelin.PlugIns.Quantities.Writers
{
    class RoomBookReportWriter : AECReportWriter 
    {
        internal RoomBookReportWriter(RoomBookExportData data)
            : base(data) { }

        public override ExportError Write(ExportMode exportMode)
        {
            object objForExport = null;

            RoomBookExportData billData = Props as RoomBookExportData;

            BEnvironment environment = AECManager.GetEnvironment(Application.ActiveDocument);

            List <ApartmentInfo>apartmentlist = new List<ApartmentInfo> ();

            // A missing environment ends the export before any list is built. A null or other
            // export data type falls through, leaving objForExport null while base.Write still
            // runs.
            if (environment == null)
                return ExportError.ConnectionFailed;

            if (billData != null)
            {
               
                if (billData as RoomBookWoFlVExportData != null)
                {
                    List<ApartmentInfo> godlessApartmentList = new List<ApartmentInfo>();
                    //create artificial Apartments for free rooms
                    foreach (BBuilding bbuild in environment.Buildings)
                    {
                        ApartmentInfo info = new ApartmentInfo(bbuild.Props.ObjectName, 0, 0, bbuild.Apartments.Count, bbuild.Props.ObjectName, true);
                        foreach (BApartment bapart in bbuild.Apartments)
                        {
                            ApartmentProperties appropertie = bapart.Properties.GetTypedObject(typeof(ApartmentProperties)) as ApartmentProperties;
                            int comm = 0;
                            int renta = 0;

                            // Apartments without ApartmentProperties are treated as enclosed.
                            bool enclodedOrNot = true;
                            if (appropertie != null)
                                enclodedOrNot = appropertie.IsEnclosed;

                            ApartmentInfo apartmentInfo = new ApartmentInfo(bapart.Props.ObjectName, comm, renta, bbuild.Apartments.Count, bbuild.Props.ObjectName, enclodedOrNot);

                            foreach (BRoom room in bapart.Props.Rooms)
                            {
                                if (billData.RoomGuids.Contains(room.ObjectGuid))
                                {
                                    RoomInfo roomInfo = new RoomInfo(room);
                                    apartmentInfo.RoomList.Add(roomInfo);
                                }   
                            }

                            apartmentlist.Add(apartmentInfo);
                        }
                        foreach (BStory bstory in bbuild.Stories)
                        {
                            foreach (BRoom bRoom in bstory.Rooms)
                            {
                                // Only rooms with no apartment are taken here, so rooms already
                                // listed under an apartment above are not added a second time.
                                if((bRoom.Props.Apartment == null)&&(billData.RoomGuids.Contains(bRoom.ObjectGuid)))
                                {
                                    RoomInfo roomInfo = new RoomInfo(bRoom);
                                    info.RoomList.Add(roomInfo);
                                }
                            }
                        }
                        if (info.RoomList.Count > 0)
                            godlessApartmentList.Add(info);
                    }
                    // The per-building entries come after every real apartment. For example,
                    // buildings X and Y yield X's apartments, Y's apartments, then X's entry and
                    // then Y's.
                    apartmentlist.AddRange(godlessApartmentList);
                    objForExport = apartmentlist;
                }
                else if (billData as RoomBookDIN277ExportData != null)
                {
                    List<BuildingInfo> buildingList = new List<BuildingInfo>();
                    foreach (BBuilding bbuild in environment.Buildings)
                    {
                        // The building area covers the building's total room area, whatever rooms
                        // are selected.
                        AreaResult buildingArea = bbuild.GetAreaResult(BRoom.AreaType.TotalRoomArea);
                        BuildingInfo buildingInfo = new BuildingInfo(bbuild.Props.ObjectName, buildingArea.Formula, buildingArea.Area);
                        foreach (BStory bStory in bbuild.Stories)
                        {
                            StoryInfo storyInfo = new StoryInfo(bStory);
                            List<RoomInfo> insideRoomList = new List<RoomInfo>();
                            List<RoomInfo> balconyRoomList = new List<RoomInfo>();
                            List<RoomInfo> outsideRoomList = new List<RoomInfo>();
                            foreach (BRoom bRoom in bStory.Rooms)
                            {
                                if (billData.RoomGuids.Contains(bRoom.ObjectGuid))
                                {
                                    RoomInfo roomInfo = new RoomInfo(bRoom);
                                    // Selected rooms are sorted by boundary type: Wall goes
                                    // inside, PartialWall goes to balcony and Space goes outside.
                                    // A selected room with any other boundary type is dropped.
                                    if (bRoom.AreaProps.Bounds == RoomAreaProperties.BoundaryType.Wall)
                                        insideRoomList.Add(roomInfo);
                                    else
                                        if (bRoom.AreaProps.Bounds == RoomAreaProperties.BoundaryType.PartialWall)
                                            balconyRoomList.Add(roomInfo);
                                        else
                                            if (bRoom.AreaProps.Bounds == RoomAreaProperties.BoundaryType.Space)
                                                outsideRoomList.Add(roomInfo);
                                }
                            }
                            // Appending the three lists in turn orders each story as inside rooms,
                            // then balconies, then outside rooms. For example, a selected balcony
                            // B and an inside room R come out as R, B.
                            storyInfo.RoomListDin277.AddRange(insideRoomList);
                            storyInfo.RoomListDin277.AddRange(balconyRoomList);
                            storyInfo.RoomListDin277.AddRange(outsideRoomList);


                            if (storyInfo.RoomListDin277.Count > 0)
                                buildingInfo.StoryList.Add(storyInfo);
                            
                        }
                        if (buildingInfo.StoryList.Count > 0)
                            buildingList.Add(buildingInfo);
                    }

                    objForExport = buildingList;

                    // This cast cannot yield null, since the enclosing branch already checked the
                    // type.
                    RoomBookDIN277ExportData billDataDIN277 = (this.Props as RoomBookDIN277ExportData);
                    base.ExportVariables.Add(ResourceHelper.GetString("strExportShowVolume"), billDataDIN277.ShowVolume);
                    base.ExportVariables.Add(ResourceHelper.GetString("strExportShowArea"), billDataDIN277.ShowArea);
                }
            }

            genericExportList = objForExport;
            // Cancelling the file choice returns UserCancel without calling base.Write.
            if (exportMode == ExportMode.File)
            {
                if (!base.GetExportFile())
                    return ExportError.UserCancel;
            }

            return base.Write(exportMode);
        }
    }
}
